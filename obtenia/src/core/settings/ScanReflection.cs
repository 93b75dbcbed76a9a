/*
 * Builds the protobuf file descriptor for the Scan settings message once, on first use of this
 * class, and exposes it read-only. The static constructor decodes an embedded base64 descriptor.
 * FromGeneratedCode then binds that descriptor to the Scan CLR type, its parser, its property
 * names, one oneof and the nested ActionOnVirusFound enum, so protobuf reflection over Scan
 * resolves through this holder.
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
    /// <summary>
    /// Assigned only in the static constructor, which the runtime runs before Descriptor can first
    /// be read, so callers never see it unset.
    /// </summary>
    private static pbr::FileDescriptor descriptor;
    public static pbr::FileDescriptor Descriptor {
      get { return descriptor; }
    }
    #endregion

    #region Static variables
    /// <summary>Static constructor initializing the file descriptor.</summary>
    static ScanReflection() {
      // Concatenates the pieces and decodes them into the serialized descriptor bytes; malformed
      // input makes FromBase64String throw, which fails type initialization of ScanReflection.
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
      // The empty dependency array means this descriptor imports no other files. The property-name
      // array must match the order of the message's fields so each accessor binds to the right
      // field. The outer nulls mean there are no file-level enums or extensions.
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
