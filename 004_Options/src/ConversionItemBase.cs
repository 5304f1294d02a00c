/*
 * Abstract base for conversion items that holds per-item state and two sets of prefix/suffix
 * strings, regular and alternate, with one shared Tail. TryGetReplacement builds a lookup key from
 * the name according to two Settings flags and seeds working copies from the chosen prefix/suffix
 * set. It passes these copies by ref to _g2607.ElvaLin_g2611, and returns the values that call has
 * left in them only when it reports success.
 */
using System;
using System.Collections.Concurrent;
using System.Windows.Forms;

abstract class ConversionItemBase
    {
        protected int Position;

        public _g1184 Settings { get; protected set; } = null;

        protected bool IsProcessed = false;
        protected int Count = 0;

        public bool IsMarked { get; protected set; } = false;
        public bool IsHandled { get; protected set; } = false;
        public bool IsSkipped { get; protected set; } = false;

        private string alternatePrefix = "";
        public string AlternatePrefix
        {
            get { return alternatePrefix; }
            protected set { alternatePrefix = value; }
        }

        private string alternateSuffix = "";
        public string AlternateSuffix
        {
            get { return alternateSuffix; }
            protected set { alternateSuffix = value; }
        }

        public string Prefix { get; protected set; } = "";
        public string Suffix { get; protected set; } = "";
        public string Tail { get; protected set; } = "";

        public bool TryGetReplacement(string name, out string prefix, out string suffix, out string tail, bool useAlternate = false)
        {
            if (Settings._g1189 || Settings._g1190)
            {
                string typeKey = "";
                string memberKey = "";
                // The member key is used only for dotted names when _g1190 is set; otherwise the
                // type key is used if _g1189 is set. For "A.B" with both flags on, typeKey stays
                // empty.
                if (Settings._g1190 && name.IndexOf('.') > -1) memberKey = ElvaLin_g3091.ElvaLin_g3176(name);
                else if (Settings._g1189) typeKey = _g2607._g2612(name);

                string prefixTemp, suffixTemp, tailTemp;
                // Tail seeds both branches; only the prefix and suffix differ between alternate
                // and regular mode.
                if (useAlternate) { prefixTemp = AlternatePrefix; suffixTemp = AlternateSuffix; tailTemp = Tail; }
                else { prefixTemp = Prefix; suffixTemp = Suffix; tailTemp = Tail; }

                if (_g2607.ElvaLin_g2611(typeKey, Settings, memberKey,
                        ref prefixTemp, ref suffixTemp, ref tailTemp, useAlternate))
                {
                    prefix = prefixTemp;
                    suffix = suffixTemp;
                    tail = tailTemp;
                    return true;
                }
            }

            // Reached when both flags are off or the lookup fails; out parameters must be
            // assigned, so all three become empty.
            prefix = "";
            suffix = "";
            tail = "";
            return false;
        }
    }
