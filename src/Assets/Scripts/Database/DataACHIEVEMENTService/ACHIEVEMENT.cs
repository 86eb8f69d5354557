/*
 * Row class that SQLite4Unity3d maps to a table, one public property per column, with ST as the
 * auto-numbered primary key.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class ACHIEVEMENT {

	public ACHIEVEMENT () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

	public string ID { get; set; }

    public string NAME { get; set; }

    public string CONTENT { get; set; }

	public int NUMBER { get; set; }

	public int MINUTES { get; set; }

    public int EXP { get; set; }
    
    public int GEM { get; set; }
}
