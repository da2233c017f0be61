/*
 * Names the error codes of Apple's URL loading system, so an integer code can be cast to a
 * readable member.
 */
namespace Wellezo.Core.Net.WWWImplementation
{
    /// <summary>
    /// Names and values match the NSURLError in UnityWebRequestImplementation one for one, so a
    /// cast through int converts between the two enums without changing the name.
    /// </summary>
    public enum NSURLError 
  {
    NSURLErrorUnknown                         = -1,
    /// <summary>
    /// Cancelled sits at -999, outside the block from -1000 to -1014 that follows.
    /// </summary>
    NSURLErrorCancelled                       = -999,
    NSURLErrorBadURL                          = -1000,
    NSURLErrorTimedOut                        = -1001,
    NSURLErrorUnsupportedURL                  = -1002,
    NSURLErrorCannotFindHost                  = -1003,
    NSURLErrorCannotConnectToHost             = -1004,
    NSURLErrorNetworkConnectionLost           = -1005,
    NSURLErrorDNSLookupFailed                 = -1006,
    NSURLErrorHTTPTooManyRedirects            = -1007,
    NSURLErrorResourceUnavailable             = -1008,
    NSURLErrorNotConnectedToInternet          = -1009,
    NSURLErrorRedirectToNonExistentLocation   = -1010,
    NSURLErrorBadServerResponse               = -1011,
    NSURLErrorUserCancelledAuthentication     = -1012,
    NSURLErrorUserAuthenticationRequired      = -1013,
    NSURLErrorZeroByteResource                = -1014,

    /// <summary>
    /// Values from -1100 to -1102 form the local-file group; -1200 onward covers secure connections
    /// and certificates.
    /// </summary>
    NSURLErrorFileDoesNotExist                = -1100,
    NSURLErrorFileIsDirectory                 = -1101,
    NSURLErrorNoPermissionsToReadFile         = -1102,
    NSURLErrorSecureConnectionFailed          = -1200,

    NSURLErrorServerCertificateHasBadDate     = -1201,
    NSURLErrorServerCertificateUntrusted      = -1202,
    NSURLErrorServerCertificateHasUnknownRoot = -1203,
    NSURLErrorServerCertificateNotYetValid    = -1204,
    NSURLErrorClientCertificateRejected       = -1205,
    /// <summary>
    /// The value -2000 stands alone between the certificate group and the -3000 download group.
    /// </summary>
    NSURLErrorCannotLoadFromNetwork           = -2000,
	// Download and file I/O errors
    NSURLErrorCannotCreateFile                = -3000,
    NSURLErrorCannotOpenFile                  = -3001,
    NSURLErrorCannotCloseFile                 = -3002,
    NSURLErrorCannotWriteToFile               = -3003,
    NSURLErrorCannotRemoveFile                = -3004,
    NSURLErrorCannotMoveFile                  = -3005,
    NSURLErrorDownloadDecodingFailedMidStream = -3006,
    NSURLErrorDownloadDecodingFailedToComplete= -3007
  }
}
