/*
 * Plays a clip from an animation event and records the result in the sound manager's sfx list.
 */
using UnityEngine;

public class SfxDummyContainer : MonoBehaviour {

    private void AnimEvent_PlaySound(AudioClip clip)
    {
        ClientViewConst._soundMgrCtrl._sfxAudioList.Add(NGUITools.PlaySound(clip));
    }
}
