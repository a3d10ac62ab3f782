/*
 * Defines the raw sound table row and the runtime entry built from it. The entry keeps id and
 * type, and in bundle mode its load path is the sound name alone; otherwise it is folder plus
 * name.
 */
using UnityEngine;

public class SoundRecord
{
	public string	id;
    public int volume;
    public string type;
    public string soundPath;
    public string soundName;
}

public class SoundDbData
{
	public string	id;

    public string type;
    public string prefabPath;

    public SoundDbData(SoundRecord record)
    {
        this.id = record.id;
        this.type = record.type;
        if (RbResources.Instance.useBundle)
        {
            this.prefabPath = record.soundName;
        }
        else 
        {
            this.prefabPath = record.soundPath + record.soundName;
        }

    }
}
