/*
 * Defines the raw speaker row and the runtime entry built from it. The entry copies id, nameCapId
 * and both position offsets, and chooses the illustration load path by bundle mode.
 */
using UnityEngine;

public class SpeakerRecord
{
	public long		id;
	public string	nameCapId;
    public string illustSpPath;
    public string illustSpName;


    public float leftPosOffset;
	public float rightPosOffset;
}

public class SpeakerDbData
{
    public SpeakerDbData(SpeakerRecord record)
    {
        this.id = record.id;
        this.nameCapId = record.nameCapId;
        // With bundles only the sprite name is kept; otherwise folder and name are joined.
        if (RbResources.Instance.useBundle)
        {
            this.illustSpPath = record.illustSpName;
        }
        else
        {
            this.illustSpPath = record.illustSpPath + record.illustSpName;
		}
        this.leftPosOffset = record.leftPosOffset;
        this.rightPosOffset = record.rightPosOffset;
	}
    public long		id;
    public string	nameCapId;
    public string illustSpPath;
    public string illustSpName;
    public float leftPosOffset;
    public float rightPosOffset;
}
