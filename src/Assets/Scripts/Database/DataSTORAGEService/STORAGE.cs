/*
 * Row class for the STORAGE table, holding integer columns such as GOLD, GEM, LEVEL and EXP plus a
 * NAME text column.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class STORAGE {

	public STORAGE () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

	public int GOLD { get; set; }

    public int GEM { get; set; }

    public int LEVEL { get; set; }

    public int EXP { get; set; }
    
    public int FIELDSTORAGEMAX { get; set; }
    
    public int BARNSTORAGEMAX { get; set; }

	public string NAME { get; set; }

}
