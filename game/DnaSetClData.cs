/*
 * Groups, for one DNA set, the seven DnaCodeClData slots created in the constructor. Slots are
 * indexed by piece number. Both UpdateDnaCode overloads look up the piece's code id in
 * DnaCodeDbMgr before writing, so a slot's code id is set together with its count. AddDnaCode,
 * AddTrap and IsExistDnaCode instead search the slots by code id.
 */
using static Entity;

public class DnaSetClData
{
    public int _dnaSetDbId { get; private set; }
    public DnaCodeClData[] _dnaCodeClDataArray { get; private set; }

    public DnaSetClData()
    {
        _dnaCodeClDataArray = new DnaCodeClData[7];
        for (int i = 0; i < _dnaCodeClDataArray.Length; i++)
        {
            _dnaCodeClDataArray[i] = new DnaCodeClData();
        }
    }

    /// <summary>
    /// Overwrites only the count, keeping the slot's own item def id and trap count. pieceNo must
    /// be between 0 and 6.
    /// </summary>
    public void UpdateDnaCode(int dnaSetDbId, int itemDefId, int pieceNo, int dnaCodeCount)
    {
        // Each update also rewrites the set id, so the set carries the id from its latest update.
        _dnaSetDbId = dnaSetDbId;
        int dnaCodeDbId = DnaCodeDbMgr.Instance.GetDnaCodeDbId(dnaSetDbId, pieceNo);

        DnaCodeClData dnaCodeCl = _dnaCodeClDataArray[pieceNo];
        dnaCodeCl.UpdateDnaCode(dnaSetDbId, dnaCodeDbId, dnaCodeCl._itemDefId, pieceNo, dnaCodeCount, dnaCodeCl._trapCount);
    }

    public void UpdateDnaCode(int dnaSetDbId, int itemDefId, int pieceNo, int dnaCodeCount, int trapCount)
    {
        _dnaSetDbId = dnaSetDbId;
        int dnaCodeDbId = DnaCodeDbMgr.Instance.GetDnaCodeDbId(dnaSetDbId, pieceNo);

        DnaCodeClData dnaCodeCl = _dnaCodeClDataArray[pieceNo];
        dnaCodeCl.UpdateDnaCode(dnaSetDbId, dnaCodeDbId, itemDefId, pieceNo, dnaCodeCount, trapCount);
    }

    /// <summary>
    /// Increments the first slot whose code id matches. A code id found in no slot is ignored.
    /// </summary>
    public void AddDnaCode(int dnaCodeDbId)
    {
        for (int i = 0; i < _dnaCodeClDataArray.Length; i++)
        {
            DnaCodeClData dnaCodeCl = _dnaCodeClDataArray[i];
            if (dnaCodeCl._dnaCodeDbId != dnaCodeDbId) continue;
            dnaCodeCl.AddDnaCode();
            break;
        }
    }

    /// <summary>
    /// True only if a slot with this code id holds at least one copy.
    /// </summary>
    public bool IsExistDnaCode(int dnaCodeDbId)
    {
        bool isExist = false;
        for (int i = 0; i < _dnaCodeClDataArray.Length; i++)
        {
            DnaCodeClData dnaCodeCl = _dnaCodeClDataArray[i];
            if ((dnaCodeCl._dnaCodeDbId == dnaCodeDbId) && (dnaCodeCl._dnaCodeCount >= 1))
            {
                isExist = true;
                break;
            }
        }
        return isExist;
    }

    public DnaSetCvData GetDnaSetCvData()
    {
        // Builds a new seven-entry view array from each slot's snapshot.
        var dnaCodeCvDataArray = new DnaCodeCvData[7];
        for (int i = 0; i < _dnaCodeClDataArray.Length; i++)
        {
            DnaCodeClData dnaCodeCl = _dnaCodeClDataArray[i];
            dnaCodeCvDataArray[i] = dnaCodeCl.GetDnaCodeCvData();
        }
        return new DnaSetCvData(_dnaSetDbId, dnaCodeCvDataArray);
    }

    public void AddTrap(int dnaCodeDbId)
    {
        for (int i = 0; i < _dnaCodeClDataArray.Length; i++)
        {
            DnaCodeClData dnaCodeCl = _dnaCodeClDataArray[i];
            if (dnaCodeCl._dnaCodeDbId != dnaCodeDbId) continue;
            dnaCodeCl.AddTrap();
            break;
        }

    }
}
