/*
 * Holds the log categories chosen in the inspector and registers itself as RbDebug._logSetting on
 * Awake. The category array can also be edited at runtime through the add and remove methods.
 * Membership checks read from a set rebuilt out of that array.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class LogSettingCtrl : MonoBehaviour
{
	public bool _enableLog;
	public LogCat[] _logCatList;
    HashSet<LogCat> _logCatSetByInspector = new HashSet<LogCat>();

	void Awake ()
	{
		RbDebug._logSetting = this;
	}

    /// <summary>
    /// The set is rebuilt from _logCatList on every call, so changes made by AddLogCat or
    /// RemoveLogCat take effect immediately.
    /// </summary>
    public bool IsSelectedLogCat( LogCat logCat ) {
        const bool ENABLED = true;

        UpdateLogCatSet();

        return ( _logCatSetByInspector.Contains( logCat ) == ENABLED );
    }

    void UpdateLogCatSet() {
        _logCatSetByInspector.Clear();
        
        foreach( LogCat logCat in _logCatList ) {
            _logCatSetByInspector.Add( logCat );
        }
    }

   	/// <summary>
   	/// Adding a category that is already present does nothing, so this method never creates
   	/// duplicates.
   	/// </summary>
   	public void AddLogCat(LogCat addedLogCat ) {
        if ( _logCatList.Contains<LogCat>( addedLogCat ) ) {
            return;
        }
   		List<LogCat> logCatList = new List<LogCat>();
   		foreach ( LogCat logCat in _logCatList ) {
   			logCatList.Add( logCat );
   		}

   		logCatList.Add( addedLogCat );

   		_logCatList = logCatList.ToArray();
   	}

   	/// <summary>
   	/// Only the first matching entry is removed. If the category is absent, a new array with the
   	/// same contents is still assigned.
   	/// </summary>
   	public void RemoveLogCat(LogCat removedLogCat ) {
   		List<LogCat> logCatList = new List<LogCat>();
   		foreach ( LogCat logCat in _logCatList ) {
   			logCatList.Add( logCat );
   		}

   		int removeIndex = logCatList.FindIndex( delegate ( LogCat obj ) {
   			return ( obj == removedLogCat );
   		} );

   		if ( removeIndex >= 0 ) {
   			logCatList.RemoveAt( removeIndex );
   		}

   		_logCatList = logCatList.ToArray();
   	}
}
