/*
 * Displays an exp amount as one pooled ExpNumUiCtrl per decimal digit and hides any pooled objects
 * beyond the digit count.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardExpUiCtrl : UiCtrl
{
    private List<GameObject> _expUiList = new List<GameObject>();

    public void UpdateUi(int exp)
    {
        string tmpStr = exp.ToString();

        PrefabLoader prefabLoader = gameObject.GetComponent<PrefabLoader>();
        prefabLoader.GetGoList(tmpStr.Length, _expUiList);

        for (int i = 0; i < _expUiList.Count; i++)
        {
            GameObject go = _expUiList[i];
            if (i < tmpStr.Length)
            {
                char tmpChar = tmpStr[i];
                // For exp 305 the string is "305", so three slots show 3, 0 and 5. A negative
                // value starts with '-', whose numeric value is -1, and ExpNumUiCtrl maps -1 to an
                // empty sprite name.
                int tmpInt = (int)char.GetNumericValue(tmpChar);
                go.GetComponent<ExpNumUiCtrl>().ActivateAndUpdateUi(tmpInt);
            }
            else
            {
                // データ無し
                go.GetComponent<ExpNumUiCtrl>().Deactivate();
            }
        }
    }
}
