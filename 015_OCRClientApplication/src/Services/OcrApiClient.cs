/*
 * HTTP client of the OCR server. The base URL comes from the constructor or, when none is given,
 * from the appSettings key "OcrApiBaseUrl" of the program's configuration. Calls:
 *   POST {base}ocr                       multipart/form-data, one "files" part per file → OCR JSON
 *   PUT  {base}requests/{id}/corrected   the corrected JSON (application/json)
 *   GET  {base}requests/{id}/files       → JSON array of the request's file paths
 * A status other than 2xx throws HttpRequestException.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using OCRClient.Application.Interfaces.Ocr;

namespace OCRClient.Application.Services
{
    public class OcrApiClient : IOcrApiClient
    {
        public const string BaseUrlSetting = "OcrApiBaseUrl";

        private readonly HttpClient _http;

        public OcrApiClient(string baseUrl = null)
        {
            baseUrl = baseUrl ?? ConfigurationManager.AppSettings[BaseUrlSetting];
            if (string.IsNullOrWhiteSpace(baseUrl))
                throw new ConfigurationErrorsException($"appSettings の {BaseUrlSetting} に OCR サーバの URL を設定してください。");
            _http = new HttpClient { BaseAddress = new Uri(baseUrl.TrimEnd('/') + "/") };
        }

        public async Task<string> RunAsync(IReadOnlyList<string> files)
        {
            using (var content = new MultipartFormDataContent())
            {
                foreach (var file in files)
                    content.Add(new ByteArrayContent(File.ReadAllBytes(file)), "files", Path.GetFileName(file));
                using (var response = await _http.PostAsync("ocr", content))
                {
                    response.EnsureSuccessStatusCode();
                    return await response.Content.ReadAsStringAsync();
                }
            }
        }

        public async Task UpdateCorrectedJsonAsync(Guid requestId, string correctedJson)
        {
            using (var body = new StringContent(correctedJson, Encoding.UTF8, "application/json"))
            using (var response = await _http.PutAsync($"requests/{requestId}/corrected", body))
            {
                response.EnsureSuccessStatusCode();
            }
        }

        public async Task<List<string>> GetRequestFilePathsAsync(Guid requestId)
        {
            using (var response = await _http.GetAsync($"requests/{requestId}/files"))
            {
                response.EnsureSuccessStatusCode();
                return JsonConvert.DeserializeObject<List<string>>(await response.Content.ReadAsStringAsync());
            }
        }
    }
}
