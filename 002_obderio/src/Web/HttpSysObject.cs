/*
 * Web variant of the system object: hyperlinks are stored in RedirectionUrl instead of being
 * opened, sounds are ignored, keys sent to other processes are refused, and keys for this session
 * go into the key queue, with a refusal there raised as a runtime error.
 */
using ixrinia.ApplicationContext;
using ixrinia.Repository.Interfaces;
using ixrinia.Resources;
using ixrinia.Runtime;
using ixrinia.Utilities;

namespace obderio.Web
{
	public class HttpSysObject : SystemObject
	{
		public IKeyQueue KeyQueue { get; }

		public HttpSysObject(IDisplayManager displayManager, IRepository repository, IRuntimeEnvironment runtimeEnvironment, IEventQueue eventQueue, IKeyQueue keyQueue)
			: base(displayManager, repository, runtimeEnvironment, eventQueue)
		{
			KeyQueue = keyQueue;
		}

		public string RedirectionUrl { get; set; }

		public override void OpenHyperlink(string sUrl, string sBookmark = "")
		{
			RedirectionUrl = sUrl;
		}

		public override void PlaySound(int iSound, string sFilename, bool bWait)
		{
		}

		protected override void SendKeysExternal(string app, string keys, int iWait)
		{
			throw new NewlookRuntimeEnumException<RuntimeErrors>(RuntimeErrors.SYS_Failed_to_send_keystrokes_to_another_motif_process);
		}

		protected override void SendKeysInternal(string keys, int iWait)
		{
			// Any nonzero iWait asks the queue to wait; a false return from IssueKeys becomes the
			// same error as for external keys.
			if(!KeyQueue.IssueKeys(keys, 3, 0 != iWait))
			{
				throw new NewlookRuntimeEnumException<RuntimeErrors>(RuntimeErrors.SYS_Failed_to_send_keystrokes_to_another_motif_process);
			}
		}
	}
}
