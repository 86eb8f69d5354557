/*
 * Row type for the INGAMEFIELD table, with one constructor for the ORM, one that sets only the key
 * and one that sets all other columns.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class INGAMEFIELD {

	public INGAMEFIELD () {}

    /// <summary>
    /// Sets only ST, leaving strings null and integers 0; such an object can still name a row by
    /// key for calls like Delete.
    /// </summary>
    public INGAMEFIELD (int ST) {
        this.ST = ST;
    }

    /// <summary>
    /// Fills every column but ST, so SQLite picks the key when the object is inserted.
    /// </summary>
    public INGAMEFIELD (string ID, string IDCROP, int STATE, string TIMESTART, int DURATION, string POSITION,int ROTATE) {
        this.ID = ID;
        this.IDCROP = IDCROP;
        this.STATE = STATE;
        this.TIMESTART = TIMESTART;
        this.DURATION = DURATION;
        this.POSITION = POSITION;
        this.ROTATE = ROTATE;
    }

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public string ID { get; set; }

    public string IDCROP { get; set; }
    
	public int STATE { get; set; }

	public string TIMESTART { get; set; }

	public int DURATION { get; set; }
    
    public string POSITION { get; set; }

    public int ROTATE { get; set; }

}
