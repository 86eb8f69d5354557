/*
 * Row type for the INGAMEANIMAL table, stored and loaded through SQLite4Unity3d with ST as the
 * auto-increment key.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class INGAMEANIMAL {

	public INGAMEANIMAL () {}
    
    /// <summary>
    /// STATE is set to 0 explicitly, while TIMESTART is left null and DURATION 0; ST stays 0 for
    /// SQLite to assign on insert.
    /// </summary>
    public INGAMEANIMAL (int STS, string ID, string IDS, string IDFEED, string POSITION) {
        this.STS = STS;
        this.ID = ID;
        this.IDS = IDS;
        this.IDFEED = IDFEED;
        this.POSITION = POSITION;
        this.STATE = 0;
    }
    
	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public int STS { get; set; }

    public string ID { get; set; }
    
	public string IDS { get; set; }

	public string IDFEED { get; set; }
    
	public string TIMESTART { get; set; }
    
    public string POSITION { get; set; }

    public int DURATION { get; set; }

    public int STATE { get; set; }

}
