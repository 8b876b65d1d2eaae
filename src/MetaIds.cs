/*
 * Holds fixed GUID identifiers for the AppSettings and UserSetting entity kinds as static fields.
 */
#pragma warning disable 1591

namespace Briraria.Platform.AppSettings
{
	using Briraria.Platform.Metadata.Attributes;

    [Static]
    [Shared]
    public static class MetaIds
    {	
		public static Guid AppSettings = new Guid("a7d6b933-5fa4-45e2-b983-be6a1507841a");	
		public static Guid UserSetting = new Guid("f9811166-b9ca-4eff-8e85-1fb3355a7550");	
    }
}
