using System;
using UnityEngine;

/// <summary>
/// A message box from the prefab UI/Prefab/MessageBox: the body in "LabelBody", the buttons
/// "ButtonOK" (index 0) and "ButtonCancel" (index 1, hidden when Single). A click closes it and
/// calls back with the button's index.
/// </summary>
public class UIMessageBox : MonoBehaviour
{
    private Action<int> onClose;

    public static UIMessageBox Create(MessageBoxData data)
    {
        return Create(null, data, null);
    }

    /// <summary>
    /// Opens under root; with no root, under the menu's UI root or else the scene's "UI Root".
    /// </summary>
    public static UIMessageBox Create(GameObject root, MessageBoxData data, Action<int> onClose)
    {
        if (root == null)
        {
            root = SceneState.mUIRoot != null ? SceneState.mUIRoot : GameObject.Find("UI Root");
        }
        GameObject go = NGUITools.AddChild(root, Resources.Load("UI/Prefab/MessageBox") as GameObject);
        UIMessageBox box = go.AddComponent<UIMessageBox>();
        box.onClose = onClose;
        GenericHelper.FindChildByName(go, "LabelBody").GetComponent<UILabel>().text = data.body;
        GameObject buttonCancel = GenericHelper.FindChildByName(go, "ButtonCancel");
        buttonCancel.SetActive(!data.Single);
        UIEventListener.Get(GenericHelper.FindChildByName(go, "ButtonOK")).onClick = delegate { box.Close(0); };
        UIEventListener.Get(buttonCancel).onClick = delegate { box.Close(1); };
        return box;
    }

    private void Close(int index)
    {
        Destroy(gameObject);
        if (onClose != null)
        {
            onClose(index);
        }
    }
}
