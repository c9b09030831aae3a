// Part of the platform stand-in: the code imports these namespaces but uses nothing in them; a
// namespace only exists for a referencing project when it holds a type.
namespace SoftwareHouse.CrossFire.Common.ObjectDefinitions.Hardware
{
    internal static class NamespaceAnchor
    {
    }
}

namespace SoftwareHouse.CrossFire.Common.ObjectDefinitions.Objects
{
    internal static class NamespaceAnchor
    {
    }
}
