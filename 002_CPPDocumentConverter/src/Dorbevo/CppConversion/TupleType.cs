/*
 * Holds a name and a full name set only by the constructor; DeepCopy's memberwise clone is fully
 * separate because both are strings.
 */
namespace Dorbevo.CppConversion
{
    sealed class TupleType
    {
        public string Name { get; private set; }
        public string FullName { get; private set; }
        public TupleType(string name, string fullName)
        {
            Name = name;
            FullName = fullName;
        }
        public TupleType DeepCopy
        {
            get { return (TupleType)MemberwiseClone(); }
        }
    }
}
