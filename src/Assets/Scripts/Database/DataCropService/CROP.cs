/*
 * Maps one row of the table named after the class, CROP, through SQLite4Unity3d; ST is the
 * auto-increment primary key.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class CROP {

	public CROP () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

	public string ID { get; set; }

	public string Name { get; set; }

	public int Lv_UnLock { get; set; }

	public int Gold { get; set; }

	public int Gem { get; set; }

	public int Duration { get; set; }

	public int Exp { get; set; }

	public string Type { get; set; }
}
