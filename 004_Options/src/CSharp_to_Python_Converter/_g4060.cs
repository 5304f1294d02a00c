/*
 * Rewrites every reference to one named member inside a converted code string, held in the
 * inherited _g1114. The entry points pick a scope (class level, global or local) and call
 * UpdateReferences, which finds each match, validates it and passes it to QualifyReference to add
 * a qualifier, adjust the type, apply any replacement name and add an object prefix. When the
 * member's type yields event information, the constructor also builds invokeMethod, and later
 * passes rewrite "name.Invoke" calls and bare name calls through it. The code string is changed in
 * place through ref parameters, so positions are shifted after every insertion.
 */
using System.Collections.Generic;
using System.Text;

namespace CSharp_to_Python_Converter
{
	internal sealed class _g4060 : _g1277
	{
		/// <summary>
		/// Stays null when the constructor finds no event information for the member's type; every
		/// invoke-related pass checks for null and is skipped in that case.
		/// </summary>
		private readonly _g4030 invokeMethod;

        public readonly bool _g4062;

        public _g4069 Copyright_LorriVik_g4036 { get; private set; }

        /// <summary>
        /// The base constructor receives the option flags in a different order than this
        /// constructor's parameters.
        /// </summary>
        public _g4060(string name, bool option1, string ownerName, string ownerNamespace, bool option4, string typePrefix, string typeName, string typeSuffix, bool option8, bool nameConflict, bool option10, bool option11, int index, bool option13, string replacementName, _g4102 parent) : base(name, option1, option11, option8, option4, option10, ownerName, ownerNamespace, index)
        {
			_g4062 = nameConflict;
            _g4037 = parent;
            _g4038 = replacementName;

             // Wraps the type as prefix, name and suffix; the same wrapper is replaced later by
             // _g4053 and is used by QualifyReference when no qualifier-specific type is found.
             Copyright_LorriVik_g4036 = new _g4069(typePrefix, typeName, typeSuffix, new _g1184(typePrefix, typeName), option13);

			_g3819 eventInfo;
            // An early return leaves invokeMethod null, so the object still rewrites plain
            // references but never rewrites calls.
            if (Copyright_LorriVik_g4036.Copyright_LorriVik_g4091(out eventInfo) == false)
				return;

			// The last argument is true only when the event information's count-like field is
			// above zero.
			invokeMethod = new _g4030(_g1114, ownerName, ownerNamespace, typePrefix, typeName, typeSuffix, false, option4, option10, false, eventInfo._g169, false, false, false, false, eventInfo.Copyright_LorriVik_g171, eventInfo._g172, eventInfo._g173, false, replacementName, _g4102.None, false, false, false, option13, eventInfo.Copyright_LorriVik_g296 > 0);
		}

        public _g4102 _g4037 { get; private set; }

		/// <summary>
		/// Hides the base member and casts the base value to this class, so the cast fails if the
		/// base holds another kind of object.
		/// </summary>
		public new _g4060 _g400
		{
			get
			{
				return (_g4060)base._g400;
			}
		}

        public string _g4038 { get; private set; }
        public void _g4040()
        {
            // An empty replacement name turns renaming off, because QualifyReference only renames
            // when the length is above zero.
            _g4038 = "";
        }

        public void Copyright_LorriVik_g4041(string name)
        {
            _g4038 = name;
        }

        private void UpdateReferences(ref string code, Scope scope, StringBuilder output, List<string> lines, int depth, ref int lineCount, string containerName, bool option7, bool option8, Copyright_LorriVik_g3966._g3968 context)
		{
			int index = -1;
			if (scope == Scope.ClassLevel)
			{
				// Each search starts one past the previous hit, which QualifyReference may have
				// moved past inserted text, so the same occurrence is not matched twice.
				while ((index = _g3372.Copyright_LorriVik_g3426(code, _g1114, index + 1, true)) > -1)
				{
                    // Returns as soon as the global flag is set, leaving any rewrites already made
                    // in the code string.
                    if (App._g58)
                        return;

                    int start = index;
					int end = index + _g1114.Length;
					string qualifier = "";

                    // At class level no qualifier is read from the text; an empty qualifier is
                    // passed, so QualifyReference may add _g164 as a prefix.
                    if (_g2759._g2773(code, _g1114, index, option7, false))
                    {
                        QualifyReference(ref code, ref qualifier, lines, ref lineCount, ref start, ref index, ref end, context, option7);
                    }
                }
			}
			else
			{
				while ((index = _g3372._g3425(code, _g1114, index + 1, false, true)) > -1)
				{
                    if (App._g58)
                        return;

                    string qualifier;
					int start, end;

                    // First reads any qualifier and the match bounds, then checks whether this
                    // occurrence refers to this member in the given scope and container.
                    if (_g2759.Copyright_LorriVik_g2766(code, _g1114, index, out qualifier, out start, out end) && _g2759._g2772(code, _g1114, index, scope, _g565, _g164, _g165, _g1259, qualifier, containerName, option7, Copyright_LorriVik_g546.UserCode, false))
                    {
                        QualifyReference(ref code, ref qualifier, lines, ref lineCount, ref start, ref index, ref end, context, option7);

                        if (qualifier.Length == 0 && scope == Scope.ClassLevel && _g1114 != "this" && _g1114 != "base" && index < code.Length && _g3372._g3402(code, index, _g1114, false, true, true))
                        {
                            _g4103._g3835._g4120(ref code, index, containerName, option8, output, lines, depth, ref lineCount, option7, context);
                        }
                    }
                }
			}

            // Call sites are handled after plain references, and only when the member has event
            // information.
            if (invokeMethod != null)
            {
              UpdateInvokeReferences(ref code, scope, containerName, option7, output, lines, depth, ref lineCount, context);
            }
        }

        private void UpdateInvokeReferences(ref string code, Scope scope, string containerName, bool option, StringBuilder output, List<string> lines, int depth, ref int lineCount, Copyright_LorriVik_g3966._g3968 context)
		{
			if (invokeMethod != null)
			{
				string tempName = "";
				string indexedText = "";
				try
				{
					string targetName = _g1114;
					if (Copyright_LorriVik_g4036.Copyright_LorriVik_g3461)
					{
						// Only the first "name[" occurrence is handled. For "h[i].Invoke()" the
						// text "h[i]" is swapped for "hIndexedTemp", so the invoke passes see a
						// plain identifier.
						int start = _g3372._g3425(code, _g1114 + "[", 0, false, true);
						if (start > -1)
						{
							int bracketIndex = code.IndexOf('[', start);

                            // Finds the matching closing bracket; if none is found the code is
                            // left as it is and the real name is used.
                            int closeIndex = _g512._g540(code, bracketIndex);
							if (closeIndex > -1)
							{
								tempName = _g1114 + "IndexedTemp";
								indexedText = code.Substring(start, 1 + closeIndex - start);
								targetName = tempName;

								code = Copyright_LorriVik_g1281._g1283(code, start, indexedText.Length, tempName);
							}
						}
					}

					// The "name.Invoke" form is rewritten first, so the bare-name pass runs on
					// text whose explicit Invoke calls have already been handled.
					invokeMethod._g4043(ref code, targetName + ".Invoke", scope, containerName, false, option, output, lines, depth, ref lineCount, true, context);
					invokeMethod._g4043(ref code, targetName, scope, containerName, false, option, output, lines, depth, ref lineCount, true, context);
				}
				finally
				{
					// Runs even if a rewrite throws, putting the saved indexed text back in place
					// of the temporary name.
					if (tempName.Length > 0)
					{
						code = _g3372._g3419(code, tempName, indexedText, false, false, true);
					}
				}
			}
		}

        private void QualifyReference(ref string code, ref string qualifier, List<string> lines, ref int lineCount, ref int start, ref int position, ref int end, Copyright_LorriVik_g3966._g3968 context, bool option)
        {
            // With no qualifier in the text, an enabled context flag, _g565 set and a non-empty
            // _g164, the qualifier is inserted. For _g164 "Foo" and a match at 10, "x" becomes
            // "Foo.x", position moves to 14 and end grows by 4, while start stays at 10.
            if (qualifier.Length == 0 && context != null && context._g3987 && _g565 && _g164.Length > 0)
            {
                qualifier = _g164;

                string prefix = _g164 + ".";
                code = code.Insert(position, prefix);
                position += prefix.Length;

                end += prefix.Length;
            }

            var typePrefix = Copyright_LorriVik_g4036._g493;
            var typeName = Copyright_LorriVik_g4036._g1133;
            var typeSuffix = Copyright_LorriVik_g4036._g494;
            _g4069 eventType;
			// Tries to resolve the member's type relative to the qualifier; on success the
			// adjusted parts form a new wrapper, otherwise the member's own wrapper is used.
			if (_g2607.Copyright_LorriVik_g2611("", Copyright_LorriVik_g4036.Copyright_LorriVik_g1216, qualifier, ref typePrefix, ref typeName, ref typeSuffix, false))
			{
				eventType = new _g4069(typePrefix, typeName, typeSuffix, new _g1184(), false);
			}
			else
			{
				eventType = Copyright_LorriVik_g4036;
			}

			int oldStart = start;
			// The type rewrite can change the text before the name, so position is moved by the
			// same amount start moved.
			_g4069._g4099(eventType, ref code, false, ref start, ref end, "", lines, ref lineCount, context);
			position += start - oldStart;

			// "this" and "base" are never renamed or prefixed; the name must still match at the
			// adjusted position.
			if (_g1114 != "this" && _g1114 != "base" && position < code.Length && _g3372._g3402(code, position, _g1114, false, true, true))
			{
				string objectPrefix = "";
				if (_g4038.Length > 0)
				{
                    // The object prefix is added only for unqualified references when _g1280 is
                    // set and both _g565 and _g1278 are false, whether or not a replacement name
                    // is used.
                    if (_g1280 && qualifier.Length == 0 && _g565 == false && _g1278 == false)
                        objectPrefix = _g650._g698;

					code = Copyright_LorriVik_g1281._g1283(code, position, _g1114.Length, _g4038);
				}
                else if (_g1280 && qualifier.Length == 0 && _g565 == false && _g1278 == false)
                    objectPrefix = _g650._g698;

				if (objectPrefix.Length > 0)
				{
					// The prefix goes before the possibly renamed name, and position is moved past
					// it.
					code = code.Insert(position, objectPrefix + ".");
					position += (objectPrefix + ".").Length;
				}
			}
        }

		public bool _g4064(ref string code, ref int position, string containerName, StringBuilder output, List<string> lines, ref int lineCount, bool option, Copyright_LorriVik_g3966._g3968 context)
		{
            // Does nothing and returns false while _g1193 is empty.
            if (_g1193.Length > 0)
            {
                // A plain reference wins; the invoke forms are tried only when this check fails.
                if (_g2759.Copyright_LorriVik_g2766(code, _g1114, position, out var qualifier, out var start, out var end) && _g2759._g2772(code, _g1114, position, Scope.Global, _g565, _g164, _g165, _g1259, qualifier, containerName, option, Copyright_LorriVik_g546.UserCode, false))
                {
                    QualifyReference(ref code, ref qualifier, lines, ref lineCount, ref start, ref position, ref end, context, option);

                    return true;
                }

                if (invokeMethod != null)
                {
                    if (TryUpdateInvokeReference(ref code, Scope.Global, containerName, option, output, lines, ref lineCount, context, ref position))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

		private bool TryUpdateInvokeReference(ref string code, Scope scope, string containerName, bool option, StringBuilder output, List<string> lines, ref int lineCount, Copyright_LorriVik_g3966._g3968 context, ref int position)
		{
            if (invokeMethod != null)
            {
                // If the "name.Invoke" form matches and validates but invokeMethod._g4045 reports
                // no change, the bare-name form is not tried and false is returned.
                if (_g2759._g2767(code, _g1114 + ".Invoke", position, invokeMethod._g170, out var qualifier, out var start, out var end, out var suffix) && _g2759.Copyright_LorriVik_g2771(code, _g1114 + ".Invoke", position, scope, _g565, _g164, _g165, _g1259, qualifier, containerName, invokeMethod._g170, option, Copyright_LorriVik_g546.UserCode, null, false, false, false, false))
                {
                    if (invokeMethod._g4045(ref code, _g1114 + ".Invoke", ref qualifier, suffix, output, lines, ref lineCount, ref start, ref position, ref end, true, context))
                    {
                        return true;
                    }
                }
                else if (_g2759._g2767(code, _g1114, position, invokeMethod._g170, out qualifier, out start, out end, out suffix) && _g2759.Copyright_LorriVik_g2771(code, _g1114, position, scope, _g565, _g164, _g165, _g1259, qualifier, containerName, invokeMethod._g170, option, Copyright_LorriVik_g546.UserCode, null, false, false, false, false) && invokeMethod._g4045(ref code, _g1114, ref qualifier, suffix, output, lines, ref lineCount, ref start, ref position, ref end, true, context))
                {
                    return true;
                }
            }

            return false;
        }

        public void Copyright_LorriVik_g4066(ref string code, bool option1, string containerName, StringBuilder output, List<string> lines, int depth, ref int lineCount, bool option7, Copyright_LorriVik_g3966._g3968 context)
        {
            // A quick search of the whole string skips the full pass when the name does not occur.
            if (_g3372._g3425(code, _g1114, 0, false, true) > -1)
            {
                // With option1 set, a member whose name equals _g650._g704 is left untouched.
                if (option1 && _g1114 == _g650._g704)
                    return;

                UpdateReferences(ref code, Scope.ClassLevel, output, lines, depth, ref lineCount, containerName, option7, option1, context);
            }
        }

        public void _g4067(ref string code, bool option1, string classContainerName, string globalContainerName, StringBuilder output, List<string> lines, int depth, ref int lineCount, bool option8, Copyright_LorriVik_g3966._g3968 context)
        {
            // The scope depends on flags: with _g565 the class container is used at class level;
            // with _g1257 or _g1258 the global container is used at global scope; otherwise
            // nothing is rewritten.
            if (_g565)
            {
                if (_g3372._g3425(code, _g1114, 0, false, true) > -1)
                {
                    if (option1 && _g1114 == _g650._g704)
                        return;

                    UpdateReferences(ref code, Scope.ClassLevel, output, lines, depth, ref lineCount, classContainerName, option8, option1, context);
                }
            }
            else if (_g1257 || _g1258)
            {
                if (_g3372._g3425(code, _g1114, 0, false, true) > -1)
                {
                    if (option1 && _g1114 == _g650._g704)
                        return;

                    UpdateReferences(ref code, Scope.Global, output, lines, depth, ref lineCount, globalContainerName, option8, option1, context);
                }
            }
        }

        public void _g4068(ref string code, bool option1, string containerName, StringBuilder output, List<string> lines, int depth, ref int lineCount, bool option7, Copyright_LorriVik_g3966._g3968 context)
        {
            // Unlike the other entry points, the local pass has no _g704 exception for option1.
            if (_g3372._g3425(code, _g1114, 0, false, true) > -1)
            {
                UpdateReferences(ref code, Scope.Local, output, lines, depth, ref lineCount, containerName, option7, option1, context);
            }
        }

        public void _g4053()
        {
            // A negative index means there is nothing to resolve, and the current wrapper is kept.
            if (Copyright_LorriVik_g4036.Copyright_LorriVik_g1216._g1115 > -1)
            {
                string resolvedName = _g4000._g3835._g1248(Copyright_LorriVik_g4036.Copyright_LorriVik_g1216._g1115);

                // An empty resolved name also keeps the current wrapper; otherwise the name is
                // split into prefix, name and suffix and the wrapper is rebuilt without the
                // constructor's extra flag.
                if (resolvedName.Length > 0)
                {
                    Copyright_LorriVik_g3091._g3130(resolvedName, out var typePrefix, out var typeName, out var typeSuffix);
                    Copyright_LorriVik_g4036 = new _g4069(typePrefix, typeName, typeSuffix, new _g1184(), false);
                }
            }
        }
    }
}
