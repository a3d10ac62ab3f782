/*
 * Answers friend queries over a FriendInfo list that UpdateRef supplies by reference. UpdateRef
 * must run before any other member, since every member reads that list. Lookups match on playerId,
 * and the friend cap comes from the level table for the player's experience. Two helpers pick
 * friends at random, one for an encounter and up to two distinct ones to support a battle, while
 * adding and removing modify the supplied list itself.
 */
using System.Collections.Generic;
using static Entity;

public class FriendMgr
{
    Player _player;

    List<FriendInfo> _friendInfoList;

    public int _curFriendCount
    {
        get { return _friendInfoList.Count; }
    }
    
    public int _maxFriendCount
    {
        get
        {
            // The cap follows the level row found for the player's current experience.
            LevelDataDb levelDataDb = LevelDbMgr.Instance.GetLevelDataDb(_player._exp);
            return levelDataDb.maxFriends;
        }
    }

    public FriendMgr(Player player)
    {
        _player = player;
    }

    //UC更新時に呼ばれる
    public void UpdateRef(List<FriendInfo> friendInfoList)
    {
        // Stores the reference rather than a copy, so the caller and this class share one list.
        _friendInfoList = friendInfoList;
    }

    public bool IsMyFriend(long playerId)
    {
        int index = _friendInfoList.FindIndex(friendInfo => 
        {
            return friendInfo.playerId == playerId;
        });
        // FindIndex gives -1 when no entry matches.
        return !(index == -1);
    }

    public FriendInfo GetFriendInfo(long playerId)
    {
        FriendInfo friendInfo = null;
        int index = _friendInfoList.FindIndex(tempPlayerInfo => 
        {
            return tempPlayerInfo.playerId == playerId;
        });
        if(index != -1){
            friendInfo = _friendInfoList[index];
        }
        return friendInfo;
    }

    public void GetFriendPlayerIdList(List<long> friendPlayerIdList)
    {
        foreach (var friendInfo in _friendInfoList)
        {
            friendPlayerIdList.Add(friendInfo.playerId);
        }
    }

    public FriendInfo GetFriendToEncounter(List<long> friendToEncounterPlayerIdList)
    {
        FriendInfo friendInfo = null;
        //出現に有効なフレンドが指定されていれば、それを返す
        if(friendToEncounterPlayerIdList.Count > 0){
            // The chosen id may not be in the friend list, in which case GetFriendInfo yields
            // null.
            int index = ClientCommonFunc.GetRandomInt(0, friendToEncounterPlayerIdList.Count);
            long playerId = friendToEncounterPlayerIdList[index];
            friendInfo = GetFriendInfo(playerId);

        //出現に有効なフレンドが指定されていなければ、フレンド一覧から見つける
        }else{
            // Any friend in the full list can be chosen.
            int index = ClientCommonFunc.GetRandomInt(0, _friendInfoList.Count);
            friendInfo = _friendInfoList[index];
        }
        return friendInfo;
    }

    public void GetFriendToSupportBattleList(out List<long> friendPlayerIdList)
    {
        friendPlayerIdList = new List<long>();
        List<long> tempFriendPlayerIdList = new List<long>();
        foreach (var friendInfo in _friendInfoList)
        {
            tempFriendPlayerIdList.Add(friendInfo.playerId);
        }

        // Draws without replacement from a copy of the ids, so the picks are distinct. For
        // example, three friends give two different ids, one friend gives one, and none gives an
        // empty list.
        int finalNeedFriendCount = 2;
        for (int i = 0; i < finalNeedFriendCount; i++)
        {
            bool isEmpty = (tempFriendPlayerIdList.Count == 0);
            if(isEmpty){
                break;
            }

            int index = ClientCommonFunc.GetRandomInt(0, tempFriendPlayerIdList.Count);
            friendPlayerIdList.Add(tempFriendPlayerIdList[index]);
            // Removing the pick keeps it from being drawn again.
            tempFriendPlayerIdList.RemoveAt(index);
        }
    }

    public void AddFriendInfo(FriendInfo friendInfo)
    {
        _friendInfoList.Add(friendInfo);
    }

    public void RemoveFriend(long playerId)
    {
        // Removes only the first entry with this id. An unknown id leaves the list unchanged.
        int index = _friendInfoList.FindIndex(friendInfo => 
        {
            return friendInfo.playerId == playerId;
        });
        if(index != -1){
            _friendInfoList.RemoveAt(index);
        }
    }
}
