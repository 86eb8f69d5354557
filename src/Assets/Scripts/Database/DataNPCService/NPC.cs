/*
 * Row type for the NPC table, with ST as the auto-increment primary key.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class NPC {

	public NPC () {}
    
    /// <summary>
    /// NUMBER and GOLD are not parameters, so they stay 0 until assigned; ST is taken so the object
    /// can match an existing row by key.
    /// </summary>
    public NPC (int ST, string ID, string IDN, int STATE, string POSITION, int LEVEL) {
        this.ST = ST;
        this.ID = ID;
        this.IDN = IDN;
        this.STATE = STATE;
        this.POSITION = POSITION;
        this.LEVEL = LEVEL;
    }

    [PrimaryKey, AutoIncrement]
	public int ST { get; set; }

    public string ID { get; set; }

    public string IDN { get; set; }

    public int NUMBER { get; set; }

    public int GOLD { get; set; }

    public int STATE { get; set; }

    public string POSITION { get; set; }

    public int LEVEL { get; set; }

}
