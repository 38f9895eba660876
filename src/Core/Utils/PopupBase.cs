using System;
using UI;
using UnityEngine;

namespace Core.Utils
{
    /// <summary>
    /// A popup shown over the screens, made from its prefab under the root canvas. A button closes
    /// it with the button's index, which reaches the onClose callback.
    /// </summary>
    public class PopupBase : BaseBehaviour
    {
        private Action<int> m_onClose;

        public static T ShowPopup<T>(string prefabPath, Action<int> onClose = null) where T : PopupBase
        {
            T popup = Instantiate(Resources.Load<T>(prefabPath), ScreenManager.Instance.GetRootCanvas().transform);
            popup.m_onClose = onClose;
            return popup;
        }

        public virtual void OnButtonPressed(int button)
        {
            Destroy(gameObject);
            if (m_onClose != null)
            {
                m_onClose(button);
            }
        }
    }
}
