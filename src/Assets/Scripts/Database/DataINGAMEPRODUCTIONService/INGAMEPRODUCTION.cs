/*
 * Row type for the INGAMEPRODUCTION table: the seven-argument constructor fills every column
 * except ST, which SQLite assigns on insert.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class INGAMEPRODUCTION {

	public INGAMEPRODUCTION () {}
    
    public INGAMEPRODUCTION (string ID, string TIMESTART, int TIMEBUILD, int STATE, string POSITION, int NUMBERWAIT, int ROTATE) {
        this.ID = ID;
        this.TIMESTART = TIMESTART;
        this.TIMEBUILD = TIMEBUILD;
        this.STATE = STATE;
        this.POSITION = POSITION;
        this.NUMBERWAIT = NUMBERWAIT;
        this.ROTATE = ROTATE;
    }

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public string ID { get; set; }

	/// <summary>
	/// TIMESTART is a string column, so code reading it must parse it itself before doing any time
	/// arithmetic.
	/// </summary>
	public string TIMESTART { get; set; }
    
	public int TIMEBUILD { get; set; }

    public int STATE { get; set; }
    
    public string POSITION { get; set; }
    
	public int NUMBERWAIT { get; set; }

    public int ROTATE { get; set; }

}
