/// <summary>
/// String ids of the error notices shown for failed binding requests.
/// </summary>
public enum cs_error
{
    cERROR_BIND_PHONE_REWARD_ERROR = 2101,
    cERROR_GET_BINDING_TOKEN_FAILED = 2102,
}
