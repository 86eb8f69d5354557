/*
 * SQLite4Unity3d row type: auto-increment ST, text CONTENT and integer TUT.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class TUTORIAL {

	public TUTORIAL () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

	public string CONTENT { get; set; }

    public int TUT { get; set; }
}
