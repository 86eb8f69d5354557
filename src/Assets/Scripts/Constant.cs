/*
 * Gathers fixed string keys: database file names, animal, feed and building IDs in the
 * letter-plus-number form that Configuration parses, analytics event labels, and a helper that
 * loads UI prefabs from Resources.
 */
using UnityEngine;

public class Constant : MonoBehaviour {

	public const string DATABASEENGLISH = "DatabaseEnglish.db";
	public const string DATABASETIENGVIET = "DatabaseTiengViet.db";
	public const string DATAINGAME = "DataInGame.db";

	public const string IDChicken = "A1";
	public const string IDCow = "A2";
	public const string IDPig = "A3";
	public const string IDSheep = "A4";
	public const string IDGoat = "A5";
	public const string IDDog = "A6";
	public const string IDCat = "A7";

	public const string IDChickenFeed = "P9";
	public const string IDCowFeed = "P10";
	public const string IDPigFeed = "P11";
	public const string IDSheepFeed = "P12";
	public const string IDGoatFeed = "P13";
	/// <summary>
	/// Dog and cat feed carry the "G" prefix, so GetIconProduct looks them up in sprite_icon_good
	/// rather than sprite_product.
	/// </summary>
	public const string IDDogFeed = "G3";
	public const string IDCatFeed = "G2";

	public const string IDChickenCoop = "M1";
	public const string IDCowPasture = "M2";
	public const string IDPigPen = "M3";
	public const string IDSheepPasture = "M4";
	public const string IDCGoat = "M5";
	public const string IDDogHouse = "M6";
	public const string IDCatHouse = "M7";

	//Google Analytycs
	public const string CATALOG_GA = "Game Farm";
	public const string ACTION = "Level Up";
	public const string LABEL = "Level up complete";

	/// <summary>
	/// GetItem("Shop", "A1") loads the asset at "Prefabs/UI/Shop/A1".
	/// </summary>
	public static Object GetItem(string NameItem,string ID)
	{
		return Resources.Load ("Prefabs/UI/" + NameItem + "/" + ID);
	}
}
