/*
 * Row class for UPGRADESTORAGE with auto-increment ST, text columns NAMESTORAGE and ID, and four
 * integer columns.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class UPGRADESTORAGE {

	public UPGRADESTORAGE () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

	public string NAMESTORAGE { get; set; }

	public string ID { get; set; }

	public int NUMBER { get; set; }

	public int GEM { get; set; }

    public int NUMBERCURRENT { get; set; }

    public int NUMBERUPGRADE { get; set; }

}
