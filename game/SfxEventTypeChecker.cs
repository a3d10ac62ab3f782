/*
 * Tracks the latest SfxEventType reported for each effect instance id and answers whether every
 * tracked instance has reached a given stage. Entries persist until Reset, so it has to be cleared
 * between groups of effects. With no entries, every check returns true.
 */
using UnityEngine;
using System.Collections.Generic;

public class SfxEventTypeChecker 
{
    Dictionary<int,SfxEventType> _sfxEventTypeDic = new Dictionary<int, SfxEventType>();

    /// <summary>
    /// A repeated id overwrites its earlier type rather than adding a second entry.
    /// </summary>
    public void UpdateSfxEventType( int sfxInstanceId, SfxEventType sfxEventType )
    {
        if( _sfxEventTypeDic.ContainsKey ( sfxInstanceId ) ) 
        {
            _sfxEventTypeDic[ sfxInstanceId ] = sfxEventType;
        }
        else 
        {
            _sfxEventTypeDic.Add ( sfxInstanceId, sfxEventType );
        }
    }

    public bool IsAllHitSfxEventType()
    { 
        var isAllHit = true;

        foreach( var kv in _sfxEventTypeDic )
        { 
           if( kv.Value == SfxEventType.None )
           {
                isAllHit = false;
                break;
           } 
        }

        return isAllHit;
    }

    /// <summary>
    /// Returns true only when no entry is None or Hit; IsAllStartNextSfxEventType additionally
    /// rejects ReplaceKaizin.
    /// </summary>
    public bool IsAllReplaceSfxEventType() 
    {
        var isAllReplace = true;

        foreach( var kv in _sfxEventTypeDic )
        { 
            if( kv.Value == SfxEventType.None || kv.Value == SfxEventType.Hit )
            {
                isAllReplace = false;
                break;
            } 
        }

        return isAllReplace;
    }
    public bool IsAllStartNextSfxEventType() 
    {
        var isAllReplace = true;

        foreach( var kv in _sfxEventTypeDic )
        { 
            if( kv.Value == SfxEventType.None || kv.Value == SfxEventType.Hit || kv.Value == SfxEventType.ReplaceKaizin )
            {
                isAllReplace = false;
                break;
            } 
        }

        return isAllReplace;
    }
    /// <summary>
    /// Unlike the other checks, this one requires every entry to equal Destroy exactly.
    /// </summary>
    public bool IsAllDestroySfxEventType()
    { 
        var isAllDestroy = true;

        foreach( var sfxEventType in _sfxEventTypeDic.Values )
        { 
            if( sfxEventType != SfxEventType.Destroy )
            {
                isAllDestroy = false;
                break;
            } 
        }

        return isAllDestroy;
    }

    public void Reset()
    {
        _sfxEventTypeDic.Clear();
    }
}
