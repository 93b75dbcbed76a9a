/*
 * Enumerates standard return values: success, error or disconnection.
 */
namespace mguardxlib
{
    public enum CMStdReturnValue { CM_OK, CM_ERR, CM_DISCONNECT }
}
