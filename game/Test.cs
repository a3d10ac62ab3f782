/*
 * Draws IMGUI buttons that build and invoke a multicast callback, load a sound effect container,
 * and activate a target object on a left mouse press.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    void Start()
    {
    
    }

    void Update()
    {
    
    }

    private delegate void MyCallback();

    private GameObject target;
    private SfxContainer c;
    private MyCallback callback;


    void CallbackTest() 
    {
        Debug.LogFormat("CallbackTest()");
    }

    void CallbackTest2() 
    {
        Debug.LogFormat("CallbackTest2()");
    }

    void OnGUI() 
    {
        if(GUI.Button(new Rect(0, 50, 200, 50), "Test1"))
        {
            // Each press appends another handler, so pressing Test1 twice makes Test3 log
            // CallbackTest() twice.
            callback += CallbackTest;
        }

        if(GUI.Button(new Rect(0, 100, 200, 50), "Test2"))
        {
            callback += CallbackTest2;
        }

        if (GUI.Button(new Rect(0, 150, 200, 50), "Test3"))
        {
            // The delegate stays null until Test1 or Test2 is pressed, and invoking a null
            // delegate would throw.
            if(callback != null) 
            {
                callback();
            }
        }

        if(GUI.Button(new Rect(0, 0, 200, 50), "Load"))
        {
            c = SfxManager.instance.LoadSfx("SFXs/Home/DnaCodeComplete/DnaCodeComplete");
            c.SetGameObjectSlot(0, target);
        }

        Event e = UnityEngine.Event.current;
        // Button 0 is the left mouse button.
        if (e.type == UnityEngine.EventType.MouseDown && e.button == 0 && target != null)
        {
            target.SetActive(true);
        }
    }
}
