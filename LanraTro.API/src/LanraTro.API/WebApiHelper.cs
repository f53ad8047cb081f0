/*
 * Signs in to a web service through its HTML login form and then calls its JSON API to read and
 * save form configuration and to list form submissions. Login fetches the login page, pulls the
 * anti-forgery token out of it with a regex, and posts the credentials along with that token. The
 * other methods share the same HttpClient, whose default handler keeps cookies, so Login must
 * succeed on the same instance before the reading methods will run. Each API method first requires
 * an activated license. Form configuration travels as JSON that is AES-encrypted inside a
 * FormSettingAPIResult.
 */
using MelriVia.Lic;
using System;
using System.Collections.Generic;
using Act4CASL.Shared;
using Act4CASL.Shared.APIResults;
using System.Net.Http;
using Newtonsoft.Json;
using Act4CASL.Shared.Config;
using Act4CASL.Shared.FormSettings;
using LanraTro.Lang;
using Mailmerge4Act.Plugin;
using System.Text.RegularExpressions;

namespace LanraTro.API
{
	public sealed class WebApiHelper
	{
		#region Fields

		/// <summary>
		/// Sent as the accountId query parameter on GET calls and as a header when saving.
		/// </summary>
		private readonly string _accountId;
		private readonly string _username;
		private readonly string _password;
		/// <summary>
		/// Anti-forgery token scraped by Login and posted back with the credentials.
		/// GetApiLoginContent reads it, so Login must fill it first.
		/// </summary>
		private string _token;
		/// <summary>
		/// Calls to the login page and to the API reuse this single client, so cookies set by the
		/// login post go out with every later request.
		/// </summary>
		private HttpClient _httpClient;

		#endregion Fields

		#region Properties

		/// <summary>
		/// Gets the account id
		/// </summary>
		public string AccountId { get; private set; }

		/// <summary>
		/// Gets a value indicating whether the login succeeded
		/// </summary>
		public bool IsLoggedIn { get; private set; }
		private string baseURL;

		#endregion Properties

		/// <summary>
		/// Web api constructor
		/// </summary>
		public WebApiHelper(string accountId, string username, string password)
		{
			baseURL = WebServiceConstants.BaseURL;
			_accountId = accountId;
			AccountId = accountId;
			_username = username;
			_password = password;

			_httpClient = new HttpClient();
			// Relative paths such as "/Account/Login" resolve against this base address.
			_httpClient.BaseAddress = new Uri(baseURL);
		}

		private FormUrlEncodedContent GetApiLoginContent()
		{
			return new FormUrlEncodedContent(new[]
			{
				new KeyValuePair<string, string>("username", this._username),
				new KeyValuePair<string, string>("password", this._password),
				new KeyValuePair<string, string>("rememberMe", "true"),
				new KeyValuePair<string, string>("__RequestVerificationToken", this._token)
			});
		}

		/// <summary>
		/// Request for a login to the web service account
		/// </summary>
		public bool Login()
		{
			try
			{
				Mailmerge4Act.Plugin.Logger.GetInstance.Log("Login -> Get initial request for retrieving token");

				// Cleared on each attempt so that a page without a token leaves it empty and
				// triggers the exception below.
				this._token = "";
				var r = _httpClient.GetAsync("/Account/Login").Result.Content.ReadAsStringAsync().Result;

				// Captures the value attribute of a __RequestVerificationToken input. The tag must
				// close with a quote, whitespace and "/>" to match. Singleline lets ".*?" span
				// line breaks.
				var regex = new Regex(@"(<input name=""__RequestVerificationToken"".*?value=""(?<value_tag>.*?)""\s/>)", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.Singleline);
				foreach (Match match in regex.Matches(r))
				{
					this._token = match.Groups["value_tag"].Value;
					Mailmerge4Act.Plugin.Logger.GetInstance.Log("Login -> TOKEN -> ");
					// Only the first match is used.
					break;
				}

				if (string.IsNullOrEmpty(this._token))
				{
					throw new Exception("Token_not_found");
				}

				Mailmerge4Act.Plugin.Logger.GetInstance.Log("Login -> Request for authenticating");

				// The check is purely textual: any reply body containing "Invalid" counts as a
				// failed login, and every other reply counts as success.
				if (_httpClient.PostAsync("/Account/Login", GetApiLoginContent()).Result.Content.ReadAsStringAsync().Result.Contains("Invalid"))
				{
					Mailmerge4Act.Plugin.Logger.GetInstance.Log("Login -> Wrong authentication.!");
					IsLoggedIn = false;
				}
				else
				{
					Mailmerge4Act.Plugin.Logger.GetInstance.Log("Login -> Authentication OK");
					IsLoggedIn = true;
				}
			}
			catch (Exception exception)
			{
				// Errors are logged, not thrown, so IsLoggedIn keeps whatever value it had before
				// this call, which is false until a login has succeeded.
				Mailmerge4Act.Plugin.Logger.GetInstance.Log(exception.ToString(), LogLevel.Error);
			}

			return IsLoggedIn;
		}

		private void LicCheck()
		{
			// Every public API method calls this first, so they all fail while the license manager
			// reports no activation.
			if (!QLicenseManager.GetInstance.IsActivated)
			{
				throw new Exception("No license");
			}
		}

		public IEnumerable<Guid> GetFormSubmissions()
		{
			this.LicCheck();

			IEnumerable<Guid> result = new List<Guid>();
			if (!this.IsLoggedIn)
			{
				throw new Exception(Strings.WebApiHelper_GetFormConfig_Not_logged_to_optinmanagement_com);
			}

			var response = this._httpClient.GetAsync("/api/GetFormSubmissions?accountId=" + this._accountId).Result;
			if (response.IsSuccessStatusCode)
			{
				var json = response.Content.ReadAsStringAsync().Result;
				// An HTML page instead of JSON means the server served a web page, not data, which
				// the message attributes to wrong credentials or account ID.
				if (json.StartsWith("<!DOCTYPE html>"))
				{
					throw new Exception(Strings.WebApiHelper_GetFormConfig_Invalid_response_received__Please_ensure_the_correct_username__password__and_account_ID_are_entered_in_LanraTro_Settings_);
				}
				result = JsonConvert.DeserializeObject<FormSubmissionsAPIResult>(json).Submissions;
			}
			else
			{
				// A non-success status code throws here, whereas GetFormConfig returns null in
				// that case.
				throw new Exception("get form settings fail");
			}

			return result;
		}

		public FormConfig GetFormConfig()
		{
			FormConfig formSettings = null;

			this.LicCheck();

			if (this.IsLoggedIn)
			{
				var response = _httpClient.GetAsync("/api/GetFormConfig?accountId=" + this._accountId).Result;

				if (response.IsSuccessStatusCode)
				{
					var json = response.Content.ReadAsStringAsync().Result;
					if (json.StartsWith("<!DOCTYPE html>"))
					{
						throw new Exception(Strings.WebApiHelper_GetFormConfig_Invalid_response_received__Please_ensure_the_correct_username__password__and_account_ID_are_entered_in_LanraTro_Settings_);
					}
					FormSettingAPIResult result = JsonConvert.DeserializeObject<FormSettingAPIResult>(json);

					// Empty Data means nothing is stored yet. The caller gets a new FormConfig
					// with only AccountID set.
					if (string.IsNullOrEmpty(result.Data))
					{
						FormConfig tmpSettings = new FormConfig();
						tmpSettings.AccountID = this.AccountId;
						return tmpSettings;
					}
					else
					{
						// Data is decrypted first, and the resulting plaintext is parsed as a
						// FormConfig.
						formSettings = JsonConvert.DeserializeObject<FormConfig>(new FormSettingsAESHelper().Decrypt(result.Data));
					}
				}
			}
			else
			{
				throw new Exception(Strings.WebApiHelper_GetFormConfig_Not_logged_to_optinmanagement_com);
			}

			return formSettings;
		}


		public void SaveFormConfig(FormConfig config)
		{
			FormSettingAPIResult result=null;

			this.LicCheck();

			var input = JsonConvert.SerializeObject(config);
			// The body is the encrypted JSON string, the mirror of the decryption in
			// GetFormConfig.
			input = new FormSettingsAESHelper().Encrypt(input);

			var content = new StringContent(input, System.Text.Encoding.UTF8);
			content.Headers.Add("accountId", this._accountId);

			var response = this._httpClient.PostAsync("/api/SaveFormConfig", content).Result;

			if (!response.IsSuccessStatusCode)
			{
				throw new Exception(response.ReasonPhrase);
			}

			result = JsonConvert.DeserializeObject<FormSettingAPIResult>(response.Content.ReadAsStringAsync().Result);

			// When IsValid is false, Data carries the server's message, which becomes the
			// exception text.
			if (!result.IsValid)
			{
				throw new Exception(result.Data);
			}
		}

		public FormConfig GetFormDataById(Guid id)
		{
            this.LicCheck();

            if (IsLoggedIn)
            {
                // Same endpoint as GetFormSubmissions, plus an id parameter. Guid.ToString() gives
                // the hyphenated 36-character form.
                var response = this._httpClient.GetAsync("/api/GetFormSubmissions?accountId=" + this._accountId + "&id=" + id.ToString()).Result;
                if (response.IsSuccessStatusCode)
                {
                    var json = response.Content.ReadAsStringAsync().Result;
                    if (json.StartsWith("<!DOCTYPE html>"))
                    {
                        throw new Exception(Strings.WebApiHelper_GetFormConfig_Invalid_response_received__Please_ensure_the_correct_username__password__and_account_ID_are_entered_in_LanraTro_Settings_);
                    }
                    FormSettingAPIResult result = JsonConvert.DeserializeObject<FormSettingAPIResult>(json);
                    // Unlike GetFormConfig, Data is decrypted without an emptiness check.
                    return JsonConvert.DeserializeObject<FormConfig>(new FormSettingsAESHelper().Decrypt(result.Data));
                }
                else
                {
                    throw new Exception("get form settings fail");
                }
            }
            else
            {
                throw new Exception(Strings.WebApiHelper_GetFormConfig_Not_logged_to_optinmanagement_com);
            }
		}
	}
}
