// Stand-in for the Unity engine's UnityEngine assembly: the members the game calls, doing plain work off-device.
