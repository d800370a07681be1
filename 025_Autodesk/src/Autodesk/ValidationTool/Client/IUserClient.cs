using System.CodeDom.Compiler;
using Autodesk.BIT.Common.DataModel.V1;
using Autodesk.BIT.Common.DataModel.V1.Model;
using Autodesk.BIT.Common.DataModel.V1.Model.GDPR;
using RD.Data.Common;

namespace Autodesk.ValidationTool.Client
{

    [GeneratedCode("NSwag", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IUserClient : IClient
    {
        /// <summary>Gets the current user information.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<UserBase> GetUserInfoAsync(System.Threading.CancellationToken cancellationToken = default);

        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<GDPRWebhookResponse> UserWebhookCallbackAsync(string x_jalranix_signature = null, GDPRWebhook body = null, System.Threading.CancellationToken cancellationToken = default);
        
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<UserAccount>> GetUserAccountsAsync(System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken));
    }

}
