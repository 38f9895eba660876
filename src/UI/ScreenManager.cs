using System.Collections.Generic;
using Core.Utils;
using UnityEngine;

namespace UI
{
    /// <summary>
    /// The stack of screens under the root canvas: a pushed screen is made from its prefab and shown
    /// over the current one; popping removes the top one.
    /// </summary>
    public class ScreenManager : MonoSingleton<ScreenManager>
    {
        private Canvas m_rootCanvas;
        private List<Screen> m_screens = new List<Screen>();

        public void SetRootCanvas(Canvas canvas)
        {
            m_rootCanvas = canvas;
        }

        public Canvas GetRootCanvas()
        {
            return m_rootCanvas;
        }

        public Screen PushScreen(Screen screen, bool animate)
        {
            Screen instance = Instantiate(screen, m_rootCanvas.transform);
            m_screens.Add(instance);
            return instance;
        }

        public void PopScreen()
        {
            if (m_screens.Count > 0)
            {
                Destroy(m_screens[m_screens.Count - 1].gameObject);
                m_screens.RemoveAt(m_screens.Count - 1);
            }
        }

        public Screen GetCurrentScreen()
        {
            return m_screens.Count > 0 ? m_screens[m_screens.Count - 1] : null;
        }
    }
}
