/*
 * Row type for the DAILYDAY table; the full constructor fills every column, ST included, and the
 * empty one lets the ORM build rows it loads.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class DAILYDAY {
	/// <summary>
	/// Because ST is set, the object can name an existing row in calls that match on the primary
	/// key, such as Update.
	/// </summary>
	public DAILYDAY (int ST,int GOLD,int GEM,int EXP, int ACTIVE, string TIME) {
        this.ST = ST;
        this.GOLD = GOLD;
        this.GEM = GEM;
        this.EXP = EXP;
        this.ACTIVE = ACTIVE;
        this.TIME = TIME;
    }
    public DAILYDAY () {}

    [PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public int GOLD { get; set; }

    public int GEM { get; set; }

    public int EXP { get; set; }
    
    public int ACTIVE { get; set; }

    public string TIME { get; set; }

}
