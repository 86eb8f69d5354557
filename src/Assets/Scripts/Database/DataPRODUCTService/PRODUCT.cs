/*
 * Row type for the PRODUCT table; ST is numbered by SQLite on insert, and the text columns IDP and
 * IDI sit beside ID.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class PRODUCT {

	public PRODUCT () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

	public string ID { get; set; }

	public string IDP { get; set; }

	public string Name { get; set; }

	public int Lv_UnLock { get; set; }

	public int Price { get; set; }

	public int Gem { get; set; }

	public int Duration { get; set; }
    
    public int Exp { get; set; }

	public string IDI { get; set; }

	public string Type { get; set; }
}
