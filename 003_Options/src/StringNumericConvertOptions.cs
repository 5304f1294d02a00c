/*
 * Keeps a stack of class scopes for the converter and drives one full conversion run.
 * StringNumericConvertOptionsState is a single shared instance whose Scopes stack holds ClassState
 * entries; its members read or change the top entry and give false or null when the stack is
 * empty. EntryPoint.FIND_CPP_TYPES_ConvertToCS first runs CPPTypeFinder.FindTypes, then hands the
 * result in a MyArg to Bw_DoWork, which scans types and base classes, converts, appends generated
 * classes and formats the final text. Each stage checks App.EntryPointCancel and stops early when
 * it is set, leaving an empty result.
 */
using System.Collections.Generic;

internal class StringNumericConvertOptionsState : ClassScopeState
{//Singleton
    /// <summary>
    /// Private so that Instance below is the only object of this type, and every caller shares its
    /// scope stack.
    /// </summary>
    private StringNumericConvertOptionsState()
    {
    }

    /// <summary>
    /// Hides the base property and casts its copy, so the cast succeeds only if the base copy keeps
    /// this runtime type.
    /// </summary>
    public new StringNumericConvertOptionsState DeepCopy
    {
        get
        {
            return (StringNumericConvertOptionsState)base.DeepCopy;
        }
    }

    public void PushClass(string name, List<string> templateParams, ClassKind kind, List<ClassMember> members, string baseClassName, bool isInterface, bool isAbstract, bool isNested)
    {
        // Only the top scope's name is compared, so pushing the class already on top is ignored
        // even when the other arguments differ, while the same name deeper in the stack is pushed
        // again.
        if (Scopes.Count > 0 && Scopes.Peek().Name == name)
        {
            return;
        }
        Scopes.Push(new ClassState(name, templateParams, kind, members, baseClassName, isInterface, isAbstract, isNested));
        // The current scope is refreshed before listeners are notified, so handlers see the new
        // class.
        UpdateCurrentScope();
        NotifyScopeChanged();
    }

    public bool IsInterface
    {
        get
        {
            // Like the other accessors here, this casts the top entry to ClassState, which throws
            // if any other scope type was pushed onto Scopes.
            return Scopes.Count > 0 && ((ClassState)Scopes.Peek()).IsInterface;
        }
    }

    public bool IsAbstract
    {
        get
        {
            return Scopes.Count > 0 && ((ClassState)Scopes.Peek()).IsAbstract;
        }
    }

    public List<ClassMember> Members
    {
        get
        {
            if (Scopes.Count > 0)
            {
                // Returns the list held by the scope itself, so edits by callers change the scope;
                // null means no class is open.
                return ((ClassState)Scopes.Peek()).Members;
            }
            return null;
        }
    }

    public bool HasUsedName(string name)
    {
        return Scopes.Count > 0 && ((ClassState)Scopes.Peek()).UsedNames.Contains(name);
    }

    /// <summary>
    /// With no open class the name is dropped; since UsedNames is a set, adding a name twice keeps
    /// one entry.
    /// </summary>
    public void AddUsedName(string name)
    {
        if (Scopes.Count > 0)
        {
            ((ClassState)Scopes.Peek()).UsedNames.Add(name);
        }
    }

    public bool IsNested
    {
        get
        {
            return Scopes.Count > 0 && ((ClassState)Scopes.Peek()).IsNested;
        }
    }

    public List<FieldDeclaration> Fields
    {
        get
        {
            if (Scopes.Count > 0)
            {
                return ((ClassState)Scopes.Peek()).Fields;
            }
            return null;
        }
    }

    public List<ConversionItem> Conversions
    {
        get
        {
            if (Scopes.Count > 0)
            {
                return ((ClassState)Scopes.Peek()).Conversions;
            }
            return null;
        }
    }

    public static StringNumericConvertOptionsState Instance = new StringNumericConvertOptionsState();

    private class ClassState : ClassScopeState.ClassScope
    {
        public readonly string BaseClassName;
        public readonly bool IsInterface;
        public readonly bool IsAbstract;
        public readonly bool IsNested;

        public List<FieldDeclaration> Fields { get; private set; }
        public List<ConversionItem> Conversions { get; private set; } = new List<ConversionItem>();
        /// <summary>
        /// The initial empty list is replaced by the constructor argument, which may be null.
        /// </summary>
        public List<ClassMember> Members { get; private set; } = new List<ClassMember>();
        public HashSet<string> UsedNames { get; private set; } = new HashSet<string>();

        public ClassState(string name, List<string> templateParams, ClassKind kind, List<ClassMember> members, string baseClassName, bool isInterface, bool isAbstract, bool isNested) : base(name, templateParams, kind)
        {
            Members = members;
            BaseClassName = baseClassName;
            // Name is already set here because the base constructor runs before this body, so
            // fields are looked up by the class's own name.
            Fields = CPPFieldExpressionConverter.Instance.GetFields(Name);
            IsInterface = isInterface;
            IsAbstract = isAbstract;
            IsNested = isNested;
        }

        public new ClassState DeepCopy
        {
            get
            {
                // Fields, Members and UsedNames on the copy are replaced with DeepCopier results;
                // Conversions is left as the base copy produced it.
                var r = (ClassState)base.DeepCopy;
                r.Fields = DeepCopier.DeepCopy<FieldDeclaration>(Fields, null);
                r.Members = DeepCopier.DeepCopy<ClassMember>(Members, null);
                r.UsedNames = DeepCopier.DeepCopy<string>(UsedNames, null);
                return r;
            }
        }
    }
}

internal static class EntryPoint
{
    private static readonly global::System.ComponentModel.BackgroundWorker bw;
    private static System.Exception workerError;

    static EntryPoint()
    {
        bw = new global::System.ComponentModel.BackgroundWorker();
        bw.WorkerReportsProgress = true;
        bw.WorkerSupportsCancellation = true;
        bw.DoWork += Bw_DoWork;
        // Records the worker's exception, or null on success, so the waiting caller can rethrow
        // it.
        bw.RunWorkerCompleted += (sender, e) => workerError = e.Error;
    }

    /// <summary>
    /// Carries inputs into Bw_DoWork and the output back; Result stays empty when a run is
    /// cancelled.
    /// </summary>
    private sealed class MyArg
    {
        public readonly string Argument = "";
        public readonly bool cSharp;
        public readonly string originalEndOfLine;
        public readonly string outputEndOfLine;
        public readonly bool isConstructor;
        public readonly ConversionState stnocState;
        public readonly CSMethodState state;

        public MyArg(string Argument, bool cSharp, string originalEndOfLine, string outputEndOfLine, bool isConstructor, ConversionState stnocState, CSMethodState state)
        {
            this.Argument = Argument;
            this.cSharp = cSharp;
            this.originalEndOfLine = originalEndOfLine;
            this.outputEndOfLine = outputEndOfLine;
            this.isConstructor = isConstructor;
            this.stnocState = stnocState;
            this.state = state;
        }

        public string Result { get; private set; } = "";
        public void SetResult(string result)
        {
            this.Result = result;
        }
    }

    private static void Bw_DoWork(object sender, global::System.ComponentModel.DoWorkEventArgs e)
    {
        var arg = e.Argument as MyArg;
        bool foundTypeArgs = false;
        string cppCode = arg.Argument;
        // Empty input skips all type scanning, leaving foundTypeArgs false for ConvertC.
        if (cppCode.Length > 0)
        {
            //Get Type Names
            cppCode = CPPTypeFinder.GetTypeArgs(arg.Argument, gac: true, arg.originalEndOfLine);
            if (App.EntryPointCancel)
                return;

            foundTypeArgs = ParentClassTree.ContainsTypeArgs(cppCode);
            // The four passes run in this fixed order: types and static members, base classes,
            // members, base-class members; only the members pass receives isConstructor.
            ParentClassTree.GetBaseClassArgs(cppCode, ScanPass.TypesAndStaticMembers, foundTypeArgs, false, arg.originalEndOfLine);
            if (App.EntryPointCancel)
                return;
            ParentClassTree.GetBaseClassArgs(cppCode, ScanPass.BaseClasses, foundTypeArgs, false, arg.originalEndOfLine);
            if (App.EntryPointCancel)
                return;
            ParentClassTree.GetBaseClassArgs(cppCode, ScanPass.Members, foundTypeArgs, arg.isConstructor, arg.originalEndOfLine);
            if (App.EntryPointCancel)
                return;
            ParentClassTree.GetBaseClassArgs(cppCode, ScanPass.BaseClassMembers, foundTypeArgs, false, arg.originalEndOfLine);
            if (App.EntryPointCancel)
                return;
        }

        cppCode = CSharpFormat.ConvertC(cppCode, false, false, null, foundTypeArgs, arg.isConstructor, arg.originalEndOfLine, arg.stnocState, arg.state);
        if (App.EntryPointCancel)
            return;

        if (CSObjectIDGenerator.HasObjectIDGenerator)
        {
            string OACR = "";
            // Generated classes are joined with a blank line between them and the block is
            // appended after another blank line; for two entries the text becomes code, two CRLFs,
            // first class, two CRLFs, second class, whatever originalEndOfLine holds.
            foreach (string ta in CSObjectIDGenerator.List)
            {
                if (OACR.Length > 0)
                {
                    OACR += "\r\n\r\n";
                }
                OACR += CSObjectIDGenerator.GenerateObjIDGeneratorClass(ta, false);
            }
            cppCode = cppCode + "\r\n\r\n" + OACR;
        }
        cppCode += ComparisonEqualityOperatorOverloadGeneratorCS.ImplType;
        string ret = CSharpFormat.ConvertE(cppCode, arg.originalEndOfLine, arg.cSharp);
        if (App.EntryPointCancel)
            return;
        FinalCodeFormatter.FixFinalCodeLines(ref ret);
        arg.SetResult(ret);
    }

    public static string FIND_CPP_TYPES_ConvertToCS(string inputFile, bool cSharp, string originalEndOfLine, string outputEndOfLine)//Entry point
    {
        // Marks a run in progress; the finally block clears it even when a stage throws or
        // cancellation returns early.
        App.EntryPointBusy = true;
        try
        {
            bool isConstructor = false;
            var state = new ConversionState();
            var gstate = new CSMethodState();
            string output;
            // FindTypes sets isConstructor by reference, and that value then reaches the members
            // scan pass.
            output = CPPTypeFinder.FindTypes(inputFile, out _, true, cSharp, originalEndOfLine, outputEndOfLine, ref isConstructor, null, state, gstate);
            if (App.EntryPointCancel)
                return "";
            var arg = new MyArg(output, cSharp, originalEndOfLine, outputEndOfLine, isConstructor, state, gstate);
            if (ThreadUtil.IsMainThread)
            {
                Bw_DoWork(null, new global::System.ComponentModel.DoWorkEventArgs(arg));
            }
            else
            {
                // Cleared before starting so an error from an earlier run is not rethrown.
                workerError = null;
                bw.RunWorkerAsync(arg);
                // Waits by pumping window messages until the worker completes, so the UI keeps
                // responding while this caller blocks.
                while (bw.IsBusy)
                {
                    global::System.Windows.Forms.Application.DoEvents();
                }
                // Rethrows the worker's exception on this thread while keeping its original stack
                // trace.
                if (workerError != null)
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(workerError).Throw();
            }
            return arg.Result;
        }
        finally
        {
            App.EntryPointBusy = false;
        }
    }
}
