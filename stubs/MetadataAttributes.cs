// Stand-in for the platform metadata attributes: plain markers with no behaviour of their own.
namespace Briraria.Platform.Metadata.Attributes;

[AttributeUsage(AttributeTargets.Class)]
public class SharedAttribute : Attribute
{
}

[AttributeUsage(AttributeTargets.Class)]
public class StaticAttribute : Attribute
{
}
