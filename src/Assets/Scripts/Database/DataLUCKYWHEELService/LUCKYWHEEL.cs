/*
 * Row type for LUCKYWHEEL whose full constructor sets ST too, letting the object stand for an
 * existing row when it is updated by key.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class LUCKYWHEEL {
	public LUCKYWHEEL (int ST, int STAR, string TIME,int ACTIVE, int GEM) {
        this.ST = ST;
        this.STAR = STAR;
        this.TIME = TIME;
        this.ACTIVE = ACTIVE;
        this.GEM = GEM;
    }
    public LUCKYWHEEL () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public int STAR { get; set; }

    public string TIME { get; set; }
    
    public int ACTIVE { get; set; }

    public int GEM { get; set; }

}
