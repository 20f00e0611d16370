/*
 * Fills the attached popup with Localization's known languages, selects the current one, and sets
 * Localization.language whenever the popup changes; with no known languages the existing items
 * stay.
 */
using UnityEngine;
[UnityEngine.RequireComponent(typeof(UIPopupList))]
[AddComponentMenu("NGUI/Interaction/Language Selection")]
public class LanguageSelection : MonoBehaviour {
  private UIPopupList mList;
  private void Start() {
    mList = GetComponent<UIPopupList>();
    if (Localization.knownLanguages != null) {
      mList.items.Clear();
      for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; i++) {
        mList.items.Add(Localization.knownLanguages[i]);
      }
      mList.value = Localization.language;
    }
    EventDelegate.Add(mList.onChange, OnChange);
  }
  private void OnChange() {
    Localization.language = UIPopupList.current.value;
  }
}
