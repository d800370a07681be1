/*
 * Declares internal read-only settings: a name, an auth URL, a client id, a callback URL and an
 * API URL.
 */
using System.ComponentModel;

namespace JALRANIX.DALTATRO.ModelChecker.API.Services
{
    /// <summary>
    /// The attribute marks every member's text as not for localization.
    /// </summary>
    [Localizable(false)]
    internal interface IForgeConfiguration
    {
        string Name { get; }
        string ForgeAuthUrl { get; }

        string ClientId { get; } 

        string CallbackUrl { get; }

        string ApiUrl { get; }
    }
}
