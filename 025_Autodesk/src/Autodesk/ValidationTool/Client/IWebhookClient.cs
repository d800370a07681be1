using System.Threading.Tasks;
using System.Threading;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Autodesk.BIT.Common.DataModel.V1.Forge;
using Autodesk.BIT.Common.DataModel.V1.Model;
using Autodesk.BIT.Common.DataModel.V1.Requests;
using Autodesk.ValidationTool.DataModel.V1;
using Autodesk.ValidationTool.DataModel.V1.Requests;
using RD.Data.Common;

namespace Autodesk.ValidationTool.Client
{
    [GeneratedCode("NSwag", "13.16.1.0 (NJsonSchema v10.7.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public interface IWebhookClient : IClient
    {
        /// <summary>Allow to call user's webhook.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task WebhookCallbackAsync(WebhookBody body = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Create a new webhook.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Webhook> CreateWebhookAsync(CreateWebhookRequest body = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Get a list of the user's webhooks.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Webhook>> ListWebhooksAsync(WebhookEvent? eventType = null, string folderId = null, string region = null, string system = null, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Delete all available webhooks.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteUserWebhooksAsync(System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Delete all available webhooks.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteUserWebhooksAdminAsync(string userId, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Deletes a webhook by its ID.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteWebhookAsync(string id, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Get a webhook.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<Webhook> GetWebhookAsync(string id, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Deletes a webhook by its ID.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task DeleteWebhookAdminAsync(string userId, string id, System.Threading.CancellationToken cancellationToken = default);

        /// <summary>Get a list of user's webhooks.</summary>
        /// <returns>Success</returns>
        /// <exception cref="ApiException">A server side error occurred.</exception>
        System.Threading.Tasks.Task<System.Collections.Generic.ICollection<Webhook>> ListWebhooksAdminAsync(string userId, WebhookEvent? eventType = null, string folderId = null, string region = null, string system = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
