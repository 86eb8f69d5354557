/*
 * Row type for SQLite4Unity3d with three plain columns plus the auto-increment ST primary key.
 */
using UnityEngine.Events;
using SQLite4Unity3d;
using UnityEngine;

public class FIELDSTORAGE {

	public FIELDSTORAGE () {}

	[PrimaryKey, AutoIncrement]
	public int ST { get; set; }

	public string ID { get; set; }
    
	public string Name { get; set; }

	public int Number { get; set; }
}
