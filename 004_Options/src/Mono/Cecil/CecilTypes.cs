/*
 * Declares metadata types in the Mono.Cecil namespace: enums, one delegate and interfaces, with no
 * method bodies or state. Most interfaces extend IMetadataTokenProvider, so anything that supplies
 * constants, custom attributes, marshal info, security declarations, generic parameters or a scope
 * also carries a settable MetadataToken. The importer and reflection-importer interfaces are
 * obtained per ModuleDefinition through their provider interfaces. IMetadataResolver turns type,
 * field and method references into the matching definitions.
 */
using System;
using Mono.Collections.Generic;

namespace Mono.Cecil
{
    /// <summary>
    /// Backed by uint rather than int; None is 0, so a default AssemblyHashAlgorithm is None.
    /// </summary>
    public enum AssemblyHashAlgorithm : uint
    {
        None = 0u,
        Reserved = 32771u,
        SHA1 = 32772u,
    }

    /// <summary>
    /// Given an AssemblyNameReference, a handler returns the AssemblyDefinition it resolved.
    /// </summary>
    public delegate AssemblyDefinition AssemblyResolveEventHandler(object sender, AssemblyNameReference reference);

    internal enum CustomAttributeValueTreatment
    {
        None = 0,
        AllowSingle = 1,
        AllowMultiple = 2,
        VersionAttribute = 3,
        DeprecatedAttribute = 4,
    }

    /// <summary>
    /// A ushort flags enum whose named bits are 512 and 1024, so both can be combined; None is 0
    /// and means no bit is set.
    /// </summary>
    [Flags]
    public enum EventAttributes : ushort
    {
        None = 0,
        SpecialName = 512,
        RTSpecialName = 1024,
    }

    internal enum FieldDefinitionTreatment
    {
        None = 0,
        Public = 1,
    }

    /// <summary>
    /// ContainsMetaData is 0, so a default FileAttributes value is ContainsMetaData, not
    /// ContainsNoMetaData.
    /// </summary>
    internal enum FileAttributes : uint
    {
        ContainsMetaData = 0u,
        ContainsNoMetaData = 1u,
    }

    public enum GenericParameterType
    {
        Type = 0,
        Method = 1,
    }

    /// <summary>
    /// Extends IDisposable, so whoever creates a resolver is expected to dispose it.
    /// </summary>
    public interface IAssemblyResolver : IDisposable
    {
        AssemblyDefinition Resolve(AssemblyNameReference name);
        /// <summary>
        /// Same lookup as the overload above, with ReaderParameters passed along as well.
        /// </summary>
        AssemblyDefinition Resolve(AssemblyNameReference name, ReaderParameters parameters);
    }

    public interface IConstantProvider : IMetadataTokenProvider
    {
        bool HasConstant { get; set; }
        object Constant { get; set; }
    }

    public interface ICustomAttribute
    {
        TypeReference AttributeType { get; }
        bool HasFields { get; }
        bool HasProperties { get; }
        bool HasConstructorArguments { get; }
        Collection<CustomAttributeNamedArgument> Fields { get; }
        Collection<CustomAttributeNamedArgument> Properties { get; }
        Collection<CustomAttributeArgument> ConstructorArguments { get; }
    }

    public interface ICustomAttributeProvider : IMetadataTokenProvider
    {
        Collection<CustomAttribute> CustomAttributes { get; }
        bool HasCustomAttributes { get; }
    }

    /// <summary>
    /// Unlike IGenericParameterProvider, this is internal and does not extend
    /// IMetadataTokenProvider; it pairs a type provider with a method provider.
    /// </summary>
    internal interface IGenericContext
    {
        bool IsDefinition { get; }
        IGenericParameterProvider Type { get; }
        IGenericParameterProvider Method { get; }
    }

    public interface IGenericInstance : IMetadataTokenProvider
    {
        bool HasGenericArguments { get; }
        Collection<TypeReference> GenericArguments { get; }
    }

    public interface IGenericParameterProvider : IMetadataTokenProvider
    {
        bool HasGenericParameters { get; }
        bool IsDefinition { get; }
        ModuleDefinition Module { get; }
        Collection<GenericParameter> GenericParameters { get; }
        GenericParameterType GenericParameterType { get; }
    }

    public interface IMarshalInfoProvider : IMetadataTokenProvider
    {
        bool HasMarshalInfo { get; }
        MarshalInfo MarshalInfo { get; set; }
    }

    public interface IMetadataImporter
    {
        AssemblyNameReference ImportReference(AssemblyNameReference reference);
        /// <summary>
        /// The context argument is the generic parameter provider against which the imported
        /// reference is interpreted.
        /// </summary>
        TypeReference ImportReference(TypeReference type, IGenericParameterProvider context);
        FieldReference ImportReference(FieldReference field, IGenericParameterProvider context);
        MethodReference ImportReference(MethodReference method, IGenericParameterProvider context);
    }

    public interface IMetadataImporterProvider
    {
        IMetadataImporter GetMetadataImporter(ModuleDefinition module);
    }

    public interface IMetadataResolver
    {
        TypeDefinition Resolve(TypeReference type);
        FieldDefinition Resolve(FieldReference field);
        MethodDefinition Resolve(MethodReference method);
    }

    public interface IMetadataScope : IMetadataTokenProvider
    {
        MetadataScopeType MetadataScopeType { get; }
        string Name { get; set; }
    }

    public interface IMetadataTokenProvider
    {
        MetadataToken MetadataToken { get; set; }
    }

    public interface IModifierType
    {
        TypeReference ModifierType { get; }
        TypeReference ElementType { get; }
    }

    /// <summary>
    /// Mirrors IMetadataImporter, but takes System.Reflection objects and a Type as input instead
    /// of Cecil references.
    /// </summary>
    public interface IReflectionImporter
    {
        AssemblyNameReference ImportReference(System.Reflection.AssemblyName reference);
        TypeReference ImportReference(Type type, IGenericParameterProvider context);
        FieldReference ImportReference(System.Reflection.FieldInfo field, IGenericParameterProvider context);
        MethodReference ImportReference(System.Reflection.MethodBase method, IGenericParameterProvider context);
    }

    public interface IReflectionImporterProvider
    {
        IReflectionImporter GetReflectionImporter(ModuleDefinition module);
    }

    public interface ISecurityDeclarationProvider : IMetadataTokenProvider
    {
        bool HasSecurityDeclarations { get; }
        Collection<SecurityDeclaration> SecurityDeclarations { get; }
    }

    internal enum MemberReferenceTreatment
    {
        None = 0,
        Dispose = 1,
    }

    public enum MetadataKind
    {
        Ecma335 = 0,
        WindowsMetadata = 1,
        ManagedWindowsMetadata = 2,
    }

    /// <summary>
    /// Member names match the Cecil types that can act as a scope.
    /// </summary>
    public enum MetadataScopeType
    {
        AssemblyNameReference = 0,
        ModuleReference = 1,
        ModuleDefinition = 2,
    }

    /// <summary>
    /// There is no 0 member, so a value with no bits set has no name; Preferred32Bit is 131072, a
    /// single bit well above the others.
    /// </summary>
    [Flags]
    public enum ModuleAttributes
    {
        ILOnly = 1,
        Required32Bit = 2,
        ILLibrary = 4,
        StrongNameSigned = 8,
        Preferred32Bit = 131072,
    }

    /// <summary>
    /// Each member is a single bit and they can be combined; they are not listed in numeric order,
    /// since NoSEH (1024) comes before NXCompat (256).
    /// </summary>
    [Flags]
    public enum ModuleCharacteristics
    {
        HighEntropyVA = 32,
        DynamicBase = 64,
        NoSEH = 1024,
        NXCompat = 256,
        AppContainer = 4096,
        TerminalServerAware = 32768,
    }

    /// <summary>
    /// Dll is 0, so a default ModuleKind is Dll.
    /// </summary>
    public enum ModuleKind
    {
        Dll = 0,
        Console = 1,
        Windows = 2,
        NetModule = 3,
    }
}
