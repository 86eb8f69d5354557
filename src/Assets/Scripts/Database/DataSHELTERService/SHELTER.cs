/*
 * Row type for SHELTER read through SQLite4Unity3d, with auto-increment ST key and integer columns
 * Lv_UnLock, Number, Price and AnimalMax.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class SHELTER {

	public SHELTER () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

	public string ID { get; set; }

	public string Name { get; set; }

	public int Lv_UnLock { get; set; }

	public int Number { get; set; }

	public int Price { get; set; }
    
    public int AnimalMax { get; set; }

    public string Type { get; set; }
}
