/*
 * SQLite4Unity3d row type with an auto-numbered ST key and one text column, Content.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class DIALOG {

	public DIALOG () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public string Content { get; set; }
}
