/*
 * Exposes the object model of one session's runtime over Web API under api/v1. GET returns the
 * globals and variables, a subtree at a path, or the registered web services. POST calls a method
 * at a path or a named web service. PUT assigns a value at a path. Each controller instance is
 * bound to one session from its constructor, and the runtime environment and repository are read
 * through that session. Evaluation runs inside a scope that marks the session's request client as
 * WebApi. Action failures become 400 responses carrying the exception message, and null results
 * from POST become 204.
 */
#nullable enable
using ixrinia.Objects;
using ixrinia.ApplicationContext;
using ixrinia.Repository;
using obderio.Models.WebApi;
using obderio.Web;
using obderio.Web.Extensions;
using obderio.Web.Helpers;
using obderio.Web.Swagger;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using ixrinia.Runtime;
using ixrinia.Repository.Interfaces;
using WebGrease.Css.Extensions;

namespace obderio.Controllers
{
	[RoutePrefix("api/v1")]
	public class NewlookApiController : ApiController
	{
		/// <summary>
		/// Assigned once in a constructor; RuntimeEnvironment, Repository and VariableManager are
		/// all read through it.
		/// </summary>
		public IHttpSession Session { get; }
		public const string NoWebServiceFound = "No web service with that name.";

		protected SidRepository Repository
		{
			get
			{
				return this.Session.Resources.Repository;
			}
		}

		protected IApplicationRuntimeEnvironment RuntimeEnvironment
		{
			get { return Session.RuntimeEnvironment; }
		}

		/// <summary>
		/// Any exception while reaching the variable manager is rethrown as an
		/// HttpResponseException with a 404 and a fixed message.
		/// </summary>
		public IVariableManager VariableManager
		{
			get
			{
				try
				{
					return RuntimeEnvironment.VariableManager;
				} catch (Exception)
				{
					throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.NotFound)
					{
						Content = new StringContent("Error during accessing Variable.")
					});
				}
			}
		}

		/// <summary>
		/// Asks the provider to create a session if none exists and to recreate a destroyed one. A
		/// false result is turned into an exception, so both a failed lookup and any thrown error
		/// end up as the same 404 response.
		/// </summary>
		private static IHttpSession GetSessionFromContext(ISessionProvider sessionProvider)
		{
			try
			{
				if (!sessionProvider.TryGetSession(HttpContextManager.Current, SessionOptions.CreateWhenMissing | SessionOptions.RecreateWhenDestroyed, out IHttpSession session))
				{
					throw new InvalidOperationException();
				}

				return session;
			}
			catch (Exception)
			{
				throw new HttpResponseException(new HttpResponseMessage(HttpStatusCode.NotFound)
				{
					Content = new StringContent("Error during accessing session.")
				});
			}
		}
		
		/// <summary>
		/// The session is resolved before the instance exists, through the static helper, and then
		/// passed to the other constructor.
		/// </summary>
		public NewlookApiController(ISessionProvider sessionProvider) : this(GetSessionFromContext(sessionProvider))
		{
		}

		public NewlookApiController(IHttpSession session)
		{
			this.Session = session;
		}

		/// <summary>
		/// GET the variables that have been defined. This depth of object tree evaluation is limited to 10 by default.
		/// Press "Try it out!" to execute this method.
		/// </summary>
		/// <param name="depth">Depth of object tree evaluation (up to 10)</param>
		[Route("")]
		[HttpGet]
		public IHttpActionResult Index(int depth = 10)
		{
			// Keys are the names of globals and variables, kept in sorted order in the response.
			// Add throws on a repeated name, and the catch below turns that into a 400.
			var modelObject = new SortedList<string, object>();
			try
			{
				// Each global is evaluated from level 0 down to the requested depth using its
				// registered meta info.
				RuntimeEnvironment.Globals.ForEach(global =>
				{
					var metaInfo = ObjectMetaInfoRegistry.Get(global);

					modelObject.Add(ObjectMetaInfo.GetName(global), ObjectModelFactory.EvaluateObjectMetaInfo(metaInfo, global, 0, depth));
					return true;
				});

				// Variables are added after the globals and converted without a depth argument.
				VariableManager.ForEach(v => modelObject.Add(v.Name, ObjectModelFactory.Create(v)));
			}
			catch (Exception e)
			{
				return this.BadRequest(e.Message);
			}

			return this.Ok(modelObject);
		}

		/// <summary>
		/// GET the subtree provided. This depth of object tree evaluation is limited to 10 by default.
		/// Press "Try it out!" to execute this method.
		/// </summary>
		/// <param name="objectModelPaths">*=, examples: this/smallest_screen_number, fl_councilrow.1, fl_councilrow.modifiable </param>
		/// <param name="depth">Depth of object tree evaluation (up to 10)</param>
		[Route("{*objectModelPaths}")]
		[HttpGet]
		public async Task<IHttpActionResult> Get(string objectModelPaths, int depth = 10)
		{
			object model = null;

			try
			{
				Value value;

				// The scope lasts only for the evaluation; converting the result to a model
				// happens after it has been disposed.
				using (new HttpSession.ScopeActiveRequestClientType(Session, RequestClient.WebApi))
				{
					value = await ParserHelper.CalculateGet(RuntimeEnvironment, objectModelPaths);
				}

				// The depth limits how far the returned value's object tree is expanded.
				model = ObjectModelFactory.Create(value, depth);
			}
			catch (Exception e)
			{
				return this.BadRequest(e.Message);
			}

			return this.Ok(model);
		}

		/// <summary>
		/// GET all web services
		/// </summary>
		[Route("webservices")]
		[HttpGet]
		public async Task<IHttpActionResult> GetWebServices()
		{
			object model = null;

			try
			{
				IEnumerable<IWebService> webServices;
				using (new HttpSession.ScopeActiveRequestClientType(Session, RequestClient.WebApi))
				{
					// Task.FromResult only wraps the repository's list, so no asynchronous work
					// takes place here.
					webServices = await Task.FromResult(Repository.WebServices.WebServices);
				}

				model = ObjectModelFactory.Create(webServices);
			}
			catch (Exception e)
			{
				return this.BadRequest(e.Message);
			}

			return this.Ok(model);
		}

		/// <summary>
		/// GET the web service with name
		/// </summary>
		/// <param name="webServiceName">name of web service case-insensitve</param>
		[Route("webservices/{webServiceName}")]
		[HttpGet]
		public async Task<IHttpActionResult> GetWebService(string webServiceName)
		{
			object model = null;

			try
			{
				IWebService matchedWebService;
				using (new HttpSession.ScopeActiveRequestClientType(Session, RequestClient.WebApi))
				{
					matchedWebService = await this.FindWebService(webServiceName);
					// Turning a miss into an exception sends it through the shared catch, which
					// answers 400 with NoWebServiceFound as its text.
					if (matchedWebService == null)
					{
						throw new Exception(NoWebServiceFound);
					}
				}

				model = ObjectModelFactory.Create(matchedWebService);
			}
			catch (Exception e)
			{
				return this.BadRequest(e.Message);
			}

			return this.Ok(model);
		}
		
		/// <summary>
		/// Returns the value of the object based on the object model. 
		/// </summary>
		/// <param name="objectModelPaths">*=, examples: this/method_that/needs_parameters, rli_sys_get_skills </param>
		[Route("{*objectModelPaths}")]
		[RequestBodyPayload]
		[HttpPost]
		public async Task<IHttpActionResult> Post(string objectModelPaths)
		{
			object model = null;
			Value value;

			try
			{
				// A JSON array body is taken as positional arguments; any other body is matched by
				// name against the parameters of the method at the end of the path.
				List<object> parameters = await ReadInput(json => PopulateParameterFrom(json, objectModelPaths));

				using (new HttpSession.ScopeActiveRequestClientType(Session, RequestClient.WebApi))
				{
					value = await ParserHelper.CalculateMethod(RuntimeEnvironment, objectModelPaths, parameters?.ToArray());
				}

				// Method results are always expanded to a fixed depth of 10.
				model = ObjectModelFactory.Create(value, 10);
			} catch (Exception e)
			{
				return this.BadRequest(e.Message);
			}

			// value is assigned whenever this line is reached, because every failure above has
			// already returned.
			if (value.IsNull)
			{
				return this.ResponseMessage(new HttpResponseMessage(System.Net.HttpStatusCode.NoContent));
			}

			return this.Ok(model);
		}

		/// <summary>
		/// Will read the format from the content body.
		/// </summary>
		private async Task<List<object>> ReadInput(Func<string, List<object>> popuplateParameterFunc)
		{
			// Only the first character is tested, so a body with whitespace before the bracket
			// goes to the delegate instead of being read as an array.
			var json = await Request.Content.ReadAsStringAsync();
			List<object> parameters = null;

			if (json.StartsWith("[", StringComparison.Ordinal))
			{
				parameters = JsonConvert.DeserializeObject<List<object>>(json);
			}
			else
			{
				parameters = popuplateParameterFunc.Invoke(json);
			}

			return parameters;
		}

		private List<object> PopulateParameterFrom(string json, string objectModelPaths)
		{
			List<object> parameters;

			(string parentPath, string methodName) = ParserHelper.SplitLastPath(objectModelPaths);

			Value parent;
			using (new HttpSession.ScopeActiveRequestClientType(Session, RequestClient.WebApi))
			{
				// This method is synchronous because it runs inside the ReadInput delegate, so it
				// blocks on the result.
				parent = ParserHelper.CalculateGet(RuntimeEnvironment, parentPath).Result;
			}

			// If the parent object has no registered meta info, the null-conditional leaves
			// methodInfo null and the method is reported as not found.
			var methodInfo = ObjectMetaInfoRegistry.Get(parent.ToObject())?.FindMethodInfo(methodName);
			if (methodInfo != null)
			{
				// Names are passed in the method's declared parameter order, so the resulting list
				// follows that order and not the order of the body.
				parameters = PopulateParameterFrom(json, methodInfo.Parameters.Select(parameter => parameter.Name));
			}
			else
			{
				throw new Exception(methodName + " method is not found on " + parentPath);
			}

			return parameters;
		}

		/// <summary>
		/// Executes the web service with that name. Requires all required parameters to be supplied in the correct order.
		/// </summary>
		/// <param name="webserviceName">Name of web service (case-insensitive)</param>
		[Route("webservices/{webserviceName}")]
		[RequestBodyPayload]
		[HttpPost]
		public async Task<IHttpActionResult> PostWebService(string webserviceName)
		{
			object model = null;
			object value = null;

			try
			{
				// If the session is not an HttpSession, httpSession is null. The ?. calls below
				// are then skipped and value stays null.
				var httpSession = Session as HttpSession;
				var matchedWebService = await this.FindWebService(webserviceName);
				if (matchedWebService == null)
				{
					throw new Exception(NoWebServiceFound);
				}

				// Only the service's non-output arguments are matched against a keyed body.
				var parameters = await ReadInput(json => PopulateParameterFrom(json, matchedWebService.NonOutputArguments().Select(argument => argument.Name)));
				
				// Validation happens before either call, so a count mismatch never reaches the
				// service.
				ValidateParameters(matchedWebService, parameters);

				using (new HttpSession.ScopeActiveRequestClientType(httpSession, RequestClient.WebApi))
				{
					if (matchedWebService is TransactionWebService transactionWebService)
					{
						// Transaction services receive string arguments. Strings pass through
						// unchanged, null stays null, and anything else is serialized as JSON, so
						// 5 becomes "5".
						value = httpSession?.TransactionCall(transactionWebService.TransactionName, parameters?.Select(p => p is string s ? s : (p == null ? null : JsonConvert.SerializeObject(p))).ToArray());
					}
					else
					{
						value = httpSession?.ScriptCall(matchedWebService.Script, matchedWebService.Function, parameters?.ToArray(), true);
					}
				}

				model = ObjectModelFactory.Create(matchedWebService, value);
			}
			catch (Exception e)
			{
				return this.BadRequest(e.Message);
			}

			if (value == null)
			{
				return this.ResponseMessage(new HttpResponseMessage(System.Net.HttpStatusCode.NoContent));
			}

			return this.Ok(model);
		}

		/// <summary>
		/// Populate parameters based on input being a key-value pair.
		/// </summary>
		/// <exception cref="InvalidOperationException"></exception>
		private List<object> PopulateParameterFrom(string json, IEnumerable<string> parameterNames)
		{
			// Maps a JSON object body to a positional list by looking up each expected name
			// case-insensitively. Keys that match no name are ignored, and a missing name throws.
			// A blank body yields an empty list, which ValidateParameters rejects whenever
			// arguments are expected.
			var parameters = new List<object>();

			if (string.IsNullOrWhiteSpace(json))
			{
				return parameters;
			}

			var input = JsonConvert.DeserializeObject<CaseInsensitiveDictionary<object>>(json);

			foreach (var parameterName in parameterNames)
			{
				if (input.ContainsKey(parameterName))
				{
					if (input[parameterName] != null)
					{
						var val = input[parameterName].ToString();
						// Nested JSON arrays arrive as tokens whose text starts with a bracket, so
						// {"ids":[1,2]} becomes a list holding 1 and 2.
						if (val.StartsWith("[", StringComparison.Ordinal))
						{
							input[parameterName] = JsonConvert.DeserializeObject<List<object>>(val);
						}
					}
					// A present key with a null value is passed on as null.
					parameters.Add(input[parameterName]);
				}
				else
				{
					throw new InvalidOperationException(String.Concat("Parameter ", parameterName, " is missing."));
				}
			}

			return parameters;
		}

		/// <summary>
		/// All values passed to "PUT" are parsed as string.
		/// It is recommended to expose a method on the object and call it, if possible rather than attempting to setting property directly.
		/// </summary>
		/// <param name="objectModelPaths">*=, examples: fl_councilrow.changemode, this/data_panel, this/smallest_screen_number </param>
		[Route("{*objectModelPaths}")]
		[RequestBodyPayload]
		[HttpPut]
		public async Task<IHttpActionResult> Put(string objectModelPaths)
		{
			try
			{
				var json = await Request.Content.ReadAsStringAsync();
				// The fallback is the raw body with every leading and trailing quote character
				// removed. If the JSON parse below fails, for example on unquoted text like hello,
				// the value stays the string hello.
				var value = new Value(json.Trim('"', '\''));
				
				try
				{
					// An array body becomes a Value built from an object array; any other valid
					// JSON is converted from its deserialized object.
					if (json.StartsWith("[", StringComparison.Ordinal))
					{
						value = Value.Converter.ToValue(JsonConvert.DeserializeObject<List<object>>(json).ToArray());
					}
					else
					{
						value = Value.Converter.ToValue(JsonConvert.DeserializeObject(json));
					}
				}
				catch (JsonException) { }

				using (new HttpSession.ScopeActiveRequestClientType(Session, RequestClient.WebApi))
				{
					await ParserHelper.CalculateSet(RuntimeEnvironment, objectModelPaths, value);
				}
			}
			catch (Exception e)
			{
				return this.BadRequest(e.Message);
			}

			return Ok();
		}

		private async Task<IWebService> FindWebService(string webserviceName)
		{
			// Names are compared case-insensitively and the first match wins.
			return await Task.FromResult(Repository.WebServices.WebServices.FirstOrDefault(wb => wb.Name.Equals(webserviceName, StringComparison.OrdinalIgnoreCase)));
		}

		/// <summary>
		/// Null parameters are accepted only when the service has no non-output arguments.
		/// Otherwise the count must match exactly: 3 values for a service with 2 arguments is
		/// rejected with "Expected number of parameters: 2".
		/// </summary>
		private void ValidateParameters(IWebService webservice, List<object> parameters)
		{
			if (webservice == null)
			{
				throw new ArgumentNullException(nameof(webservice));
			}

			if (parameters == null && webservice.NonOutputArguments().Any())
			{
				throw new Exception("Parameters are missing. Expected parameters in order: " + this.PrintArguments(webservice));
			}

			if (parameters != null && parameters.Count != webservice.NonOutputArguments().Count())
			{
				throw new Exception(string.Format("The number of parameters doesn't match. Expected number of parameters: {0}", webservice.NonOutputArguments().Count()));
			}
		}

		/// <summary>
		/// Lists argument names separated by commas, in the order NonOutputArguments returns them.
		/// </summary>
		private string PrintArguments(IWebService webService)
		{
			return string.Join(", ", webService.NonOutputArguments().Select(arg => arg.Name));
		}
	}
}
