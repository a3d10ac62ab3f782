/*
 * Declares an iOS clipboard class that has only an empty constructor.
 */
using UnityEngine;

public class IOSClipboardTool
{
    public IOSClipboardTool()
    {

    }

}
