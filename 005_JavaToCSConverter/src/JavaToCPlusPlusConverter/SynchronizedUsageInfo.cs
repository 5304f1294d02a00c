/*
 * SynchronizedUsageInfo extends _g627 with one flag, UsesSynchronized, that two separate checks
 * can set. Nothing in the class ever resets it to false.
 */
using System.Collections.Generic;

namespace JavaToCPlusPlusConverter
{
    internal sealed class SynchronizedUsageInfo : _g627
    {
        #region Properties

        public bool UsesSynchronized { get; private set; }

        #endregion

        #region Constructor

        public SynchronizedUsageInfo(string name, string text, JavaToCPlusPlusConverter._g218 kind,
                System.Collections.Generic.List<string> lines, bool option4, bool option5)
            : base(name, text, kind, lines, option4, option5)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// Searches lines from startLine for the literal "synchronized(this)" using _g343._g350. A
        /// miss leaves the flag as it was.
        /// </summary>
        public void CheckSynchronizedThis(System.Collections.Generic.List<string> lines, int startLine)
        {
            int foundLine;
            if (_g343._g350(lines, "synchronized(this)", startLine, true, false, out foundLine, "", false))
            {
                UsesSynchronized = true;
            }
        }

        /// <summary>
        /// When skip is false, searches the single line for "synchronized" from index 0.
        /// </summary>
        public void CheckSynchronizedKeyword(string line, bool skip)
        {
            if (!skip && _g2728._g2782(line, "synchronized", 0, true) > -1)
            {
                UsesSynchronized = true;
            }
        }

        #endregion
    }
}
