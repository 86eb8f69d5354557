/*
 * Row type for the SHOPINGAME table, stored through SQLite4Unity3d.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class SHOPINGAME
{
    /// <summary>
    /// Sets ISBUY to 0 and leaves GEM at 0; the lowercase gold argument is stored in GOLD, and ST
    /// is left for SQLite.
    /// </summary>
    public SHOPINGAME(string ID, int NUMBER, int gold)
    {
        this.ID = ID;
        this.NUMBER = NUMBER;
        this.GOLD = gold;
        this.ISBUY = 0;
    }
    public SHOPINGAME() { }

    [PrimaryKey, AutoIncrement]
    public int ST { get; set; }

    public string ID { get; set; }

    public int NUMBER { get; set; }

    public int GOLD { get; set; }

    public int ISBUY { get; set; }

    public int GEM { get; set; }
}
