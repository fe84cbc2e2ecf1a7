/*
 * Downloads the panel response as one string with an HttpClient shared by all instances, then
 * deserializes it into PanelApiResponse, matching property names without regard to case.
 * Exceptions from the request or from parsing reach the caller, and MainWindow logs them and keeps
 * its data.
 */
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using DashBoardEvent.Models.PanelApiModels;

namespace DashBoardEvent.Services
{
    /// <summary>
    /// Fetches the panel response from the address that App.config's appSettings names.
    /// </summary>
    public sealed class PanelApiService
    {
        /// <summary>
        /// Static, so every instance and every refresh reuses one client.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();
        private readonly JsonSerializerOptions _jsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        };
        private readonly string _address;

        public PanelApiService(string address)
        {
            _address = address;
        }

        public async Task<PanelApiResponse> FetchAsync()
        {
            var json = await Client.GetStringAsync(_address);
            return JsonSerializer.Deserialize<PanelApiResponse>(json, _jsonOptions);
        }
    }
}
