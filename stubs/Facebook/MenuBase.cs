// Stand-in for the base class of the Facebook SDK's example menus (Facebook.Unity.Example), which
// can't be had here: it draws a menu through the GUILayout stand-in on each OnGUI pass and logs the
// result of each call.
using UnityEngine;

namespace Facebook.Unity.Example
{
    internal abstract class MenuBase : MonoBehaviour
    {
        protected abstract void GetGui();

        void OnGUI()
        {
            GetGui();
        }

        protected void LabelAndTextField(string label, ref string text)
        {
            GUILayout.Label(label);
            text = GUILayout.TextField(text);
        }

        protected bool Button(string label) => GUILayout.Button(label);

        protected void HandleResult(IResult result)
        {
            Debug.Log(result.Cancelled ? "Cancelled Response" : result.Error != null ? "Error Response: " + result.Error : "Success Response: " + result.RawResult);
        }
    }
}
