/*
 * Row type for the INGAMEPRODUCT table in SQLite4Unity3d, with ST as the auto-increment key.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class INGAMEPRODUCT {

	public INGAMEPRODUCT () {
	    
	}
    
    /// <summary>
    /// Arguments arrive as ID, IDP, STP but are assigned by name, so their order here has no effect
    /// on which column gets which value.
    /// </summary>
    public INGAMEPRODUCT (string ID, string IDP, int STP, string TIMESTART, int COMPLETE, int DURATION) {
        this.ID = ID;
        this.STP = STP;
        this.IDP = IDP;
        this.TIMESTART = TIMESTART;
        this.COMPLETE = COMPLETE;
        this.DURATION = DURATION;
    }

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public string ID { get; set; }
    
    public int STP { get; set; }

	public string IDP { get; set; }

	public string TIMESTART { get; set; }
    
	public int COMPLETE { get; set; }

    public int DURATION { get; set; }
    
}
