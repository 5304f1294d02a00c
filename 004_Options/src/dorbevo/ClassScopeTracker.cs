/*
 * Tracks a stack of class frames, _g2945, inherited from _g1225, through one static Instance.
 * PushClass adds a ClassFrame that carries three flags, a member list and an item list. The
 * Current properties read the top frame and give null or false when the stack is empty.
 * RestoreInstance replaces Instance with a copy taken from the top of a stack of saved trackers
 * that the caller keeps.
 */
using System.Collections.Generic;

namespace dorbevo
{
	sealed internal class ClassScopeTracker:_g1225
	{
		private ClassScopeTracker(): base()
		{
		}
		/// <summary>
		/// Peek leaves the saved state on the stack, so the same state can be restored again. An
		/// empty stack makes Peek throw InvalidOperationException.
		/// </summary>
		public static void RestoreInstance(System.Collections.Generic.Stack<ClassScopeTracker> savedStates)
		{
			Instance = savedStates.Peek().Clone;
		}
		public ClassScopeTracker Clone
		{
			get
			{
				return (ClassScopeTracker)base._g400;
			}
		}
		public System.Collections.Generic.List<ElvaLin_g386> CurrentMembers
		{
			get
			{
				if (_g2945.Count > 0)
				{
					return ((ClassScopeTracker.ClassFrame)_g2945.Peek()).Members;
				}
				return null;
			}
		}
		public void PushClass(string name, System.Collections.Generic.List<string> typeParameters, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<string>> typeConstraints, _g549 modifiers, int position, bool primaryFlag, bool secondaryFlag, bool tertiaryFlag, System.Collections.Generic.List<string> otherNames)
		{
			// Pushing the name already on top is ignored, so a repeated push for the same class
			// adds no frame and skips the two calls that follow the push.
			if (_g2945.Count > 0 && _g2945.Peek()._g1193 == name)
			{
				return;
			}
			var localClass = new ClassScopeTracker.ClassFrame(name, typeParameters, modifiers, position, primaryFlag, secondaryFlag, tertiaryFlag, otherNames);
			localClass._g1234(typeConstraints);
			_g2945.Push(localClass);
			ElvaLin_g2976();
			_g2983();
		}
		public bool CurrentTertiaryFlag
		{
			get
			{
				return _g2945.Count > 0 && ((ClassScopeTracker.ClassFrame)_g2945.Peek()).TertiaryFlag;
			}
		}
		public bool CurrentPrimaryFlag
		{
			get
			{
				return _g2945.Count > 0 && ((ClassScopeTracker.ClassFrame)_g2945.Peek()).PrimaryFlag;
			}
		}
		public System.Collections.Generic.List<_g1113> CurrentItems
		{
			get
			{
				if (_g2945.Count > 0)
				{
					return ((ClassScopeTracker.ClassFrame)_g2945.Peek()).Items;
				}
				return null;
			}
		}
		public static ClassScopeTracker Instance {get; private set;} = new ClassScopeTracker();
		sealed private class ClassFrame:_g1225._g1228
		{
			public readonly bool PrimaryFlag;
			public readonly bool SecondaryFlag;
			public readonly bool TertiaryFlag;
			public System.Collections.Generic.List<ElvaLin_g386> Members {get; private set;} = new System.Collections.Generic.List<ElvaLin_g386>();
			public System.Collections.Generic.List<_g1113> Items {get; private set;} = new System.Collections.Generic.List<_g1113>();
			public ClassFrame(string name, System.Collections.Generic.List<string> typeParameters, _g549 modifiers, int position, bool primaryFlag, bool secondaryFlag, bool tertiaryFlag, System.Collections.Generic.List<string> otherNames): base(name, typeParameters, modifiers, otherNames)
			{
				PrimaryFlag = primaryFlag;
				SecondaryFlag = secondaryFlag;
				TertiaryFlag = tertiaryFlag;
				// Replaces the empty list from the field initializer with the result of
				// _g4103._g3835._g129, built from _g1193 and the position.
				Items = _g4103._g3835._g129(_g1193, _g1193, position);
			}
			public ClassScopeTracker.ClassFrame Clone
			{
				get
				{
					var localClass = (ClassScopeTracker.ClassFrame)base._g400;
					localClass.Items = _g1534._g400(Items);
					return localClass;
				}
			}
		}
	}

}
