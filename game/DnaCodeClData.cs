/*
 * Holds one piece slot of a DNA set: its set and code database ids, item def id, piece number, and
 * how many copies and traps it has. Counts are either set all at once by UpdateDnaCode or raised
 * by one, and GetDnaCodeCvData copies the set id, code id and both counts into a view object.
 */
using static Entity;

public class DnaCodeClData
{
    public int _dnaSetDbId { get; private set; }
    public int _dnaCodeDbId { get; private set; }
    public int _itemDefId { get; private set; }
    public int _pieceNo { get; private set; }
    public int _dnaCodeCount { get; private set; }
    public int _trapCount { get; private set; }

    public DnaCodeClData()
    {
        Reset();
    }

    public void UpdateDnaCode(int dnaSetDbId, int dnaCodeDbid, int itemDefId, int pieceNo, int dnaCodeCount, int trapCount)
    {
        this._dnaSetDbId = dnaSetDbId;
        this._dnaCodeDbId = dnaCodeDbid;
        this._itemDefId = itemDefId;
        this._pieceNo = pieceNo;
        this._dnaCodeCount = dnaCodeCount;
        this._trapCount = trapCount;
    }

    public void AddDnaCode()
    {
        _dnaCodeCount++;
    }

    public void AddTrap()
    {
        _trapCount++;
    }

    /// <summary>
    /// A code id of -1 marks the slot as not yet bound to a code, so searches by code id pass over
    /// it. The set id and trap count keep their current values.
    /// </summary>
    public void Reset()
    {
        this._dnaCodeDbId = -1;
        this._itemDefId = 0;
        this._pieceNo = 0;
        this._dnaCodeCount = 0;
    }

    public DnaCodeCvData GetDnaCodeCvData()
    {
        // The item def id and piece number are not carried into the view data.
        var dnaCodeCvData = new DnaCodeCvData(){
            _dnaSetDbId = this._dnaSetDbId,
            _dnaCodeDbId = this._dnaCodeDbId,
            _dnaCodeCount = this._dnaCodeCount,
            _trapCount = this._trapCount
        };
        return dnaCodeCvData;
    }
}
