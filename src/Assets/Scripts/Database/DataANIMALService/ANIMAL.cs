/*
 * Holds rows of the ANIMAL table for SQLite4Unity3d: each public property becomes a column, and
 * SQLite numbers ST on insert.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class ANIMAL {

	/// <summary>
	/// The parameterless constructor lets the ORM create an instance before it fills the properties
	/// from a row it reads.
	/// </summary>
	public ANIMAL () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

	public string ID { get; set; }

	public string IDS { get; set; }

	public string Name { get; set; }

	public int Lv_Unlock { get; set; }

	public int Number { get; set; }

	public string IDFeed { get; set; }

	public string NameFeed { get; set; }

	public string IDProduct { get; set; }

	public string NameProduct { get; set; }

	public int Price { get; set; }

	public int PriceGem { get; set; }

	public int Gem { get; set; }

    public int Exp { get; set; }
    
    public int Duration { get; set; }

	public string Type { get; set; }
}
