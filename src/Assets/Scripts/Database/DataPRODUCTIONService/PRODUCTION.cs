/*
 * Row type for PRODUCTION in SQLite4Unity3d; every property is an integer column except ID, Name
 * and Type, which are text, and SQLite numbers ST on insert.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class PRODUCTION {

	public PRODUCTION () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

	public string ID { get; set; }

	public string Name { get; set; }

	public int Lv_Unlock { get; set; }

	public int Price { get; set; }

	public int Gem { get; set; }

	public int NumberWaitStart { get; set; }
    
    public int NumberWaitMax { get; set; }

	public int GemWait { get; set; }

	public int TimeBuilding { get; set; }
    
    public int Exp { get; set; }

    public string Type { get; set; }
    
}
