/*
 * Row class for the LEVELUP table; LEVEL is an ordinary integer column, while ST remains the
 * auto-increment primary key.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class LEVELUP {

	public LEVELUP () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

	public int LEVEL { get; set; }

	public int POINT { get; set; }
    
    public string ID { get; set; }

    public string NAME { get; set; }

	public int NUMBER { get; set; }
	
	public int GOLD { get; set; }

	public int GEM { get; set; }

}
