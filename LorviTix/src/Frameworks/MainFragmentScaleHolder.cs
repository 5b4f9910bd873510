/*
 * Keeps one shared ScaleInformation per integer id, recorded the first time that id is seen and
 * handed back on every later request. Callers reach the single instance through Instance and pass
 * their current values by ref to UpdateScaleInfo, which swaps in the stored entry.
 */
using System;
using System.Collections.Generic;

using System.Reactive;

namespace LorviTix.Frameworks
{
    public class MainFragmentScaleHolder
    {
        #region inner vars
        /// <summary>
        /// Stays null until Instance is first read.
        /// </summary>
        static MainFragmentScaleHolder _instance;
        #endregion
        #region props
        public static MainFragmentScaleHolder Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new MainFragmentScaleHolder();
                }

                return _instance;
            }
        }

        #endregion
        #region inner props
        /// <summary>
        /// Keyed by the caller's id; each entry holds the values from that id's first call.
        /// </summary>
        private Dictionary<int, ScaleInformation> m_dicScaleInfos;
        #endregion
        #region constructor
        private MainFragmentScaleHolder()
        {
            m_dicScaleInfos = new Dictionary<int, ScaleInformation>();
        }
        #endregion
        #region public methods
        /// <summary>
        /// scale_info is both input and output: its values are read only when the id is new, and it
        /// is always overwritten with the stored entry unless an exception occurs.
        /// </summary>
        public void UpdateScaleInfo(int id, ref ScaleInformation scale_info)
        {
            try
            {
                // Only the first call per id records values: a first call with Width 100 stores
                // 100, and a later call passing Width 200 gets Width 100 back.
                if (!m_dicScaleInfos.ContainsKey(id))
                {
                    //Initialize ScaleInfo
                    m_dicScaleInfos.Add(id, new ScaleInformation()
                    {
                        Width = scale_info.Width,
                        Height = scale_info.Height,
                        MarginBottom = scale_info.MarginBottom,
                        MarginLeft = scale_info.MarginLeft,
                        MarginRight = scale_info.MarginRight,
                        MarginTop = scale_info.MarginTop
                    });
                }

                //send back the ScaleInfo no matter, if it is existing or not
                scale_info = m_dicScaleInfos[id];
     
            }
            catch (Exception ex)
            {
                // An exception is passed to the handler and not rethrown, so the caller gets no
                // error and scale_info may keep its incoming values.
                SeldeNex.App.LowLevelExceptionHandler.HandleException(ex, nameof(UpdateScaleInfo), nameof(MainFragmentScaleHolder), "Frameworks");
            }

        }
        #endregion
    }
}
