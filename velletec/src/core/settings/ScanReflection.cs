/*
 * Builds the protobuf file descriptor for the settings schema that defines the Scan message, and
 * exposes it through a read-only property. The static constructor decodes an embedded serialized
 * descriptor and passes it to FromGeneratedCode together with a type table. That table links the
 * Scan class, its parser, its property names and its nested enum. Protobuf reflection features
 * look up the schema through Descriptor.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace core.settings {

  /// <summary>Holder for reflection information generated from core/settings/Scan.proto</summary>
  public static class ScanReflection {
    #region Descriptor
    /// <summary>File descriptor for core/settings/Scan.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // C# runs the static constructor before any static member is read, so callers get the built
      // descriptor.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned once, in the static constructor, and not changed after that.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Runs at most once per application domain. If it throws, every later use of this class fails
    /// with TypeInitializationException.
    /// </summary>
    static ScanReflection() {
      // The base64 text holds the serialized descriptor of the proto file. Malformed text would
      // make FromBase64String throw FormatException during type initialization.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Chhjb3JlL3NldHRpbmdzL1NjYW4ucHJvdG8SDWNvcmUuc2V0dGluZ3Mi+AUK",
            "BFNjYW4SEgoIb25BY2Nlc3MYASABKAhIABIVCgtvbkFjY2Vzc1B1YRgCIAEo",
            "CEgAEhsKEWxpdmVzY2FuT25TdGFydHVwGAMgASgISAASHAoSdXNlRGVmYXVs",
            "dEZpbGVzaXplGAQgASgISAASEgoIZmlsZXNpemUYBSABKAVIABIWCgxzaWdR",
            "YUVuYWJsZWQYBiABKAhIABIaChBhdXRvU3RhcnRVc2JTY2FuGAcgASgISAAS",
            "EwoJd3NjU3RhdHVzGAggASgISAASRAoSYWN0aW9uT25WaXJ1c0ZvdW5kGAkg",
            "ASgOMiYuY29yZS5zZXR0aW5ncy5TY2FuLkFjdGlvbk9uVmlydXNGb3VuZEgA",
            "EiEKF2xvY2FsRHJpdmVEcml2ZXJUaW1lb3V0GAogASgFSAASLAoibG9jYWxE",
            "cml2ZU9uQWNjZXNzUmVjdXJzaXZlVGltZW91dBgLIAEoBUgAEikKH2xvY2Fs",
            "RHJpdmVPbkFjY2Vzc05vcm1hbFRpbWVvdXQYDCABKAVIABIsCiJsb2NhbERy",
            "aXZlT25EZW1hbmRSZWN1cnNpdmVUaW1lb3V0GA0gASgFSAASKQofbG9jYWxE",
            "cml2ZU9uRGVtYW5kTm9ybWFsVGltZW91dBgOIAEoBUgAEikKH25ldHdvcmtN",
            "YXBwZWREcml2ZURyaXZlclRpbWVvdXQYDyABKAVIABI0CipuZXR3b3JrTWFw",
            "cGVkRHJpdmVPbkFjY2Vzc1JlY3Vyc2l2ZVRpbWVvdXQYECABKAVIABIxCidu",
            "ZXR3b3JrTWFwcGVkRHJpdmVPbkFjY2Vzc05vcm1hbFRpbWVvdXQYESABKAVI",
            "ACJ2ChJBY3Rpb25PblZpcnVzRm91bmQSHQoZVW5rbm93bkFjdGlvbk9uVmly",
            "dXNGb3VuZBAAEggKBEluZm8QARIJCgVCbG9jaxACEhMKD0JhY2t1cEFuZERl",
            "bGV0ZRADEhcKE0RlbGV0ZVdpdGhvdXRCYWNrdXAQBEIGCgRzY2FuQhCqAg1j",
            "b3JlLnNldHRpbmdzYgZwcm90bzM="));
      // The empty dependency array means the schema imports no other proto files. The property
      // names are paired with the message's fields in order, and the one nested enum type is
      // registered for ActionOnVirusFound.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(null, null, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::core.settings.Scan), global::core.settings.Scan.Parser, new[]{ "OnAccess", "OnAccessPua", "LivescanOnStartup", "UseDefaultFilesize", "Filesize", "SigQaEnabled", "AutoStartUsbScan", "WscStatus", "ActionOnVirusFound", "LocalDriveDriverTimeout", "LocalDriveOnAccessRecursiveTimeout", "LocalDriveOnAccessNormalTimeout", "LocalDriveOnDemandRecursiveTimeout", "LocalDriveOnDemandNormalTimeout", "NetworkMappedDriveDriverTimeout", "NetworkMappedDriveOnAccessRecursiveTimeout", "NetworkMappedDriveOnAccessNormalTimeout" }, new[]{ "Scan" }, new[]{ typeof(global::core.settings.Scan.Types.ActionOnVirusFound) }, null, null)
          }));
    }
    #endregion
  }
}

#endregion Designer generated code
