/*
 * Holds one evolution row: targets, three material id and count pairs, a cost and reqNorm fields.
 */
using UnityEngine;

public class EvolutionDbData
{
	public int id;
	public int targetQual;
	public int matId1;
	public int matCnt1;
	public int matId2;
	public int matCnt2;
	public int matId3;
	public int matCnt3;
	public int cost;
	public int targetCardId;
	public int reqNormId;
	public int reqNormCnt;
}
