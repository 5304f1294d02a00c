/*
 * Adds per-scope name tracking to the ElvaLin_g2801 scope state, with one static Current instance.
 * PushScope puts a TrackingScope onto the _g2759 stack, and the tracking members then act on the
 * top scope only. _g208 returns typed results, and TrackingScope's _g208 replaces TrackedNames
 * with the result of _g207._g208. RestoreCurrent sets Current from the top of a given stack of
 * states.
 */
using System.Collections.Generic;

/// <summary>
/// This class is used when converting statements in a scope.
/// In addition to the base class operation it does data type tracking.
/// </summary>
internal sealed class TypeTrackingScopeState : ElvaLin_g2801
{
    /// <summary>
    /// The private constructor means instances are only made inside this class, as the initial
    /// Current is.
    /// </summary>
    private TypeTrackingScopeState() { }

    public static TypeTrackingScopeState Current { get; private set; } = new TypeTrackingScopeState();

    public static void RestoreCurrent( Stack<TypeTrackingScopeState> states )
    {
        // Stack.Peek throws InvalidOperationException when states is empty.
        Current = states.Peek()._g208;
    }

    public new TypeTrackingScopeState _g208
    {
        // Hides the base member so callers get a TypeTrackingScopeState; the cast throws if the
        // base returns another type.
        get { return (TypeTrackingScopeState)base._g208; }
    }

    public void PushScope
    (
        string scopeName,
        List<string> parameters,
        _g213 returnType,
        List<_g357> comments,
        bool isClass,
        bool isTemplateClass
    )
    {
        // Pushing a scope with the same name as the current top is ignored, so _g2792 and _g2799
        // do not run again.
        if ( _g2759.Count > 0 && _g2759.Peek()._g2763 == scopeName )
            return;

        _g2759.Push( new TrackingScope( scopeName, parameters, returnType, comments, isClass, isTemplateClass ) );

        // These calls run after the push, so the new scope is already on top.
        _g2792();

        _g2799();
    }

    public List<ElvaLin_g2536> ImplicitDynamics
    {
        get
        {
            if ( _g2759.Count > 0 )
                return ((TrackingScope)_g2759.Peek()).ImplicitDynamics;

            return null;
        }
    }

    public bool IsTracked( string name )
    {
        return _g2759.Count > 0 && ((TrackingScope)_g2759.Peek()).TrackedNames.Contains( name );
    }

    public void Track( string name )
    {
        // With no scope on the stack, the name is silently dropped.
        if ( _g2759.Count > 0 )
            ((TrackingScope)_g2759.Peek()).TrackedNames.Add( name );
    }

    private sealed class TrackingScope : ElvaLin_g2801._g2802
    {
        public List<ElvaLin_g2536> ImplicitDynamics { get; private set; } = new List<ElvaLin_g2536>();

        /// <summary>
        /// Because this is a set, tracking the same name twice keeps one entry.
        /// </summary>
        public System.Collections.Generic.HashSet<string> TrackedNames { get; private set; } = new System.Collections.Generic.HashSet<string>();

        public TrackingScope
        (
            string scopeName,
            List<string> parameters,
            _g213 returnType,
            List<_g357> comments,
            bool isClass,
            bool isTemplateClass
        )
            : base( scopeName, parameters, returnType, isClass, isTemplateClass, comments )
        { }

        public new TrackingScope _g208
        {
            get
            {
                var copy = (TrackingScope)base._g208;
                // The private setter lets this class replace TrackedNames on the object returned
                // by the base, giving it the result of _g207._g208.
                copy.TrackedNames = _g207._g208( TrackedNames );
                return copy;
            }
        }
    }
}
