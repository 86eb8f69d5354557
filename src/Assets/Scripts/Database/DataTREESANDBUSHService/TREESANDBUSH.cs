/*
 * Row type for TREESANDBUSH stored through SQLite4Unity3d, with ST as the auto-increment key.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class TREESANDBUSH {

    public TREESANDBUSH () {}


    /// <summary>
    /// Fills every column except ST; TYPE is an int here, unlike the string Type columns in other
    /// row classes.
    /// </summary>
    public TREESANDBUSH (string ID, string NAME,int TYPE ,string TIMESTART, int DURATION, int NUMBERHARVEST, string POSITION, int COMPLETE) {
        this.ID = ID;
        this.NAME = NAME;
        this.TYPE = TYPE;
        this.TIMESTART = TIMESTART;
        this.DURATION = DURATION;
        this.NUMBERHARVEST = NUMBERHARVEST;
        this.POSITION = POSITION;
        this.COMPLETE = COMPLETE;
    }

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public string ID { get; set; }

    public string NAME { get; set; }

    public int TYPE { get; set; }

    /// <summary>
    /// TIMESTART is stored as text, so code reading it has to parse it before comparing times.
    /// </summary>
    public string TIMESTART { get; set; }

    public int DURATION { get; set; }

    public int NUMBERHARVEST { get; set; }

    public string POSITION { get; set; }

    public int COMPLETE { get; set; }

}
