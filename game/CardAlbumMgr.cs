/*
 * Tracks which cards the album holds and which collection rewards were received, and answers album
 * requests through ClCvEventMgr once Init has registered the handler. Update clears both
 * collections and reloads them, while UpdateUnifiedChanged merges new data into them. Each album
 * card entry is a pair of a base id and a bit flag.
 */
using System.Collections.Generic;
using static Entity;

public class CardAlbumMgr
{
	private List<int> _rewardReceivedCollectionList = new List<int>(); // 報酬を受け取ったカード収集数
	public HashSet<int> _cardIdHashSet = new HashSet<int>();

	public CardAlbumMgr()
	{
	}

	public void Init()
	{
		ClCvEventMgr.HandleReqGetCardAlbumEvent = HandleReqGetCardAlbumEvent;
	}

	// 全体更新
	public void Update(CardAlbum album)
	{
		if ( album == null )
		{
			return;
		}

		// init
		_cardIdHashSet.Clear();
		_rewardReceivedCollectionList.Clear();

		UpdateUnifiedChanged(album);
	}

	// 部分更新
	public void UpdateUnifiedChanged(CardAlbum album)
	{
		if ( album == null )
		{
			return;
		}

		// update
		if ( album.rewards != null )
		{
			// Reward entries are appended as received, with no duplicate check.
			_rewardReceivedCollectionList.AddRange(album.rewards);
		}

		if ( album.cards != null )
		{
			// When bit i of the flag is set, the entry adds id base+i. Only the low six bits are
			// read. Example: the entry [100, 5] has bits 0 and 2 set, so it adds ids 100 and 102.
			foreach ( var cards in album.cards )
			{
				var top = cards[0];
				var flg = cards[1];

				var cardId = -1;

				for ( int i = 0; i < 6; i++ )
				{
					if ( ( flg & ( 1 << i ) ) == ( 1 << i ) )
					{
						cardId = top + i;
						if ( !IsExistCardId(cardId) )
						{
							_cardIdHashSet.Add(cardId);
						}
					}
				}
			}
		}
	}

	// Idが指し示すカードはアルバムにそろっているか？
	private bool IsExistCardId(int cardId)
	{
		return _cardIdHashSet.Contains(cardId);
	}

	// 以降はハンドラ群

	private void HandleReqGetCardAlbumEvent(System.EventArgs eventArgs)
	{
		ClCvEventMgr.SendResGetCardAlbumEvent(new ClCvEventMgr.ResGetCardAlbumEventArgs(
				_rewardReceivedCollectionList,
				_cardIdHashSet)
			);
	}
}
