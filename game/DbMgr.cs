/*
 * Base for the table managers: it keeps the table id and stamps a start time in PreInit.
 */
using UnityEngine;

public abstract class DbMgr
{
	private float _initStartTime;

	public DbMgr(DbId dbId)
	{
		_dbId = dbId;
	}
	
	public DbId	_dbId { get; protected set; }
	
	public virtual void Verify(){}
	
	public void PreInit() { _initStartTime = Time.realtimeSinceStartup; }
	
	public void PostInit() {}
}
