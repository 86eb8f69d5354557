/*
 * Holds the inspector-assigned Spine skeleton assets and sprite arrays for crops, products, goods,
 * feed, supplies, buildings, machines and animals, and turns item ID strings into icons. Both
 * lookup methods split an ID into its non-digit letters and its digits and read the digits as an
 * array index; GetIconProduct also uses the letters to choose which array to index.
 */
using UnityEngine;

public class Configuration : GenericSingletonClass<Configuration> {

	[Header("Skeleton Crop")]
	public Spine.Unity.SkeletonDataAsset[] SkeletonDataCrop;

	[Header("Sprite FC")]
	public Sprite[] sprite_state_wheat;
	public Sprite[] sprite_state_corn;
	public Sprite[] sprite_state_soybean;
	public Sprite[] sprite_state_sugarcane;
	public Sprite[] sprite_state_carrot;
	public Sprite[] sprite_state_indigo;
	public Sprite[] sprite_state_pumkin;
	public Sprite[] sprite_state_cottom;
	public Sprite[] sprite_state_chili;
	public Sprite[] sprite_state_tomato;
	public Sprite[] sprite_state_strawberry;
	public Sprite[] sprite_state_patato;
	public Sprite[] sprite_state_rice;
	public Sprite[] sprite_state_lettuce;
	[Header("Sprite Product")]
	public Sprite[] sprite_product;

	[Header("Sprite Icon crop")]
	public Sprite[] sprite_icon_crop;

	[Header("Sprite icon good")]
	public Sprite[] sprite_icon_good;

	[Header("Sprite icon Feed")]
	public Sprite[] sprite_icon_feed;

	[Header("Sprite icon suppnies")]
	public Sprite[] sprite_icon_suppnies;

	[Header("Sprite icon harvest animal")]
	public Sprite[] sprite_icon_harvest_animal;

	[Header("sprite icon barn")]
	public Sprite[] sprite_icon_barn;

	[Header("sprite icon machine")]
	public Sprite[] sprite_icon_machine;

	[Header("spite icon animal_")]
	public Sprite[] sprite_icon_animal;

	[Header("Sprite Location order")]
	public Sprite[] sprite_icon_location_order;

	/// <summary>
	/// Letters pick the array and digits pick the index, so "FC12" yields sprite_icon_crop[12] and
	/// "P10" yields sprite_product[10]. A letter prefix not matched below returns null. Digits
	/// anywhere in the ID are joined, so "A1B2" reads as prefix "AB" and index 12.
	/// </summary>
	public Sprite GetIconProduct(string ID)
	{
		string s = string.Empty;
		string numb = string.Empty;

		for (int i = 0; i < ID.Length; i++) {
			
			try
			{
				// The parse serves only as a digit test; a character that fails it goes into the
				// prefix instead.
				int.Parse(ID[i].ToString());
				numb += ID[i];
			}catch(System.Exception e)
			{
				s += ID[i];
			}
		}

		if (s == "FC" || s == "BC" ||s == "TC") {
			
			return sprite_icon_crop [int.Parse (numb)];
		} else if (s == "G") {

			return sprite_icon_good [int.Parse (numb)];
		} else if (s == "P") {
			
			return sprite_product [int.Parse (numb)];
		} else if (s == "AG") {

			return sprite_icon_feed [int.Parse (numb)];
		} else if (s == "S") {

			return sprite_icon_suppnies [int.Parse (numb)];
		} else if (s == "M") {

			return sprite_icon_barn [int.Parse (numb)];
		} else if (s == "F") {

			return sprite_icon_machine [int.Parse (numb)];
		} else if (s == "A") {

			return sprite_icon_animal [int.Parse (numb)];
		}

		return null;
	}

	/// <summary>
	/// The letter prefix is collected but never used, so "P9" and "G9" both give
	/// sprite_icon_harvest_animal[9].
	/// </summary>
	public Sprite GetIconHarvestAnimal(string IDFeed)
	{
		string s = string.Empty;
		string numb = string.Empty;
		for (int i = 0; i < IDFeed.Length; i++) {

			try
			{
				int.Parse(IDFeed[i].ToString());
				numb += IDFeed[i];
			}catch(System.Exception e)
			{
				s += IDFeed[i];
			}
		}

		return sprite_icon_harvest_animal [int.Parse (numb)];
	}
}
