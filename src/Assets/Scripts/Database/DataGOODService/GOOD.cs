/*
 * Row class for the GOOD table, with paired Min and Max integer columns for price, time and
 * experience values.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class GOOD {

	/// <summary>
	/// The ORM calls this empty constructor before setting each column from a row.
	/// </summary>
	public GOOD () {}
	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

	public string ID { get; set; }

	public int Lv_Unlock { get; set; }

	public string Name { get; set; }
	
	public int PriceMin { get; set; }

	public int PriceMax { get; set; }

	public int TimeMin { get; set; }

    public int TimeMax { get; set; }
    
    public int ExpMin { get; set; }

	public int ExpMax { get; set; }

	public int Gem { get; set; }

}
