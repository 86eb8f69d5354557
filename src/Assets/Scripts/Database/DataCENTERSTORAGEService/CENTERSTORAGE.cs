/*
 * Table row class for SQLite4Unity3d with an auto-incremented ST key; Current and Max are plain
 * integer columns.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class CENTERSTORAGE {

	public CENTERSTORAGE () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public string ID { get; set; }
    
	public string Name { get; set; }

	public int Current { get; set; }

	public string NameStorage { get; set; }
 
	public int Max { get; set; }
}
