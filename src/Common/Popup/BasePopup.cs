using UnityEngine;

namespace Common.Popup
{
    public delegate void OnDelegateShowCallBack();

    /// <summary>
    /// Base of every popup. PopupMgr calls OnSetPopupData and OnSetPopupButton once, then
    /// OnShowPopup and OnHidePopup each time the popup opens and closes. Each popup sets the two
    /// delegates; the hide delegate parks it and turns it off.
    /// </summary>
    public class BasePopup : MonoBehaviour
    {
        public OnDelegateShowCallBack ShowDelegate;
        public OnDelegateShowCallBack HideDelegate;

        public Transform m_Trans;

        /// <summary>
        /// Turns the popup on at the centre of "Popup", full size.
        /// </summary>
        public virtual void OnShowPopup(bool callback)
        {
            gameObject.SetActive(true);
            m_Trans.localPosition = Vector3.zero;
            m_Trans.localScale = new Vector3(1f, 1f, 1f);

            if (callback && ShowDelegate != null)
                ShowDelegate();
        }

        public virtual void OnHidePopup(bool callback)
        {
            if (callback && HideDelegate != null)
                HideDelegate();
        }

        public virtual void OnHidePopupNow(bool callback)
        {
            if (callback && HideDelegate != null)
                HideDelegate();
        }

        public virtual void OnUpdatePopup()
        {
        }

        public virtual void OnSetPopupData()
        {
            m_Trans = transform;
        }

        public virtual void OnSetPopupButton()
        {
        }
    }
}
