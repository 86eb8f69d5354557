/*
 * Row type for the TRUCK table, stored through SQLite4Unity3d.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class TRUCK {

	/// <summary>
	/// The lowercase exp argument goes to EXP; ST is left 0 for SQLite to number on insert.
	/// </summary>
	public TRUCK (string NAME, int GOLD, int exp, int STATE) {
        this.NAME = NAME;
        this.GOLD = GOLD;
        this.STATE = STATE;
        this.EXP = exp;
    }
    public TRUCK () {}
    
    [PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public string NAME { get; set; }

    public int GOLD { get; set; }

    public int STATE { get; set; }

    public int EXP { get; set; }

}
