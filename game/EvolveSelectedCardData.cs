/*
 * Holds the evolve tab's selection: the base card, three material slots and the master evolve item
 * fields. The enhance scene fills every slot from the material search response, and the evolve
 * sub-screens read it through the scene. Reset empties the slots but leaves the base card and
 * master item fields; ResetBaseCard clears only the base, so a full clear calls both.
 */
using UnityEngine;
using System.Collections.Generic;

public class EvolveSelectedCardData
{
	public KaizinCardDataCv _evolveBaseCardDataCv;
    public List<KaizinCardDataCv> _mat1KaizinList = new List<KaizinCardDataCv>();
	public List<PartsCardDataCv> _mat1PartsList = new List<PartsCardDataCv>();
    /// <summary>
    /// -1 is the value Reset restores for each slot's item id, and it is also the initial value.
    /// </summary>
    public int _mat1NormItemId = -1;
	public MatCardStatus _mat1_AllEquippedOrLinkedOrLock;
	
	public List<KaizinCardDataCv> _mat2KaizinList = new List<KaizinCardDataCv>();
	public List<PartsCardDataCv> _mat2PartsList = new List<PartsCardDataCv>();
    public int _mat2NormItemId = -1;
	public MatCardStatus _mat2_AllEquippedOrLinkedOrLock;
	
	public List<KaizinCardDataCv> _mat3KaizinList = new List<KaizinCardDataCv>();
	public List<PartsCardDataCv> _mat3PartsList = new List<PartsCardDataCv>();
    public int _mat3NormItemId = -1;
	public MatCardStatus _mat3_AllEquippedOrLinkedOrLock;
	
	public int _masterEvolveItemId;
	public int _curMasterEvolveItemCount;
	public bool _isMasterEvolveItem2;
	public bool _isMasterEvolveItem3;

	/// <summary>
	/// Lists are cleared in place, so any code holding these list objects sees them emptied; each
	/// status goes back to CanEvolve.
	/// </summary>
	public void Reset()
	{
		_mat1KaizinList.Clear();
		_mat2KaizinList.Clear();
		_mat3KaizinList.Clear();
		_mat1PartsList.Clear();
		_mat2PartsList.Clear();
		_mat3PartsList.Clear();
		
		_mat1NormItemId = -1;
		
		_mat2NormItemId = -1;
		
		_mat3NormItemId = -1;
		
		_mat1_AllEquippedOrLinkedOrLock = MatCardStatus.CanEvolve;
		_mat2_AllEquippedOrLinkedOrLock = MatCardStatus.CanEvolve;
		_mat3_AllEquippedOrLinkedOrLock = MatCardStatus.CanEvolve;
	}
	
	public void ResetBaseCard()
	{
		_evolveBaseCardDataCv = null;
	}
}
