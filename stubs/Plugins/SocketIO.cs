// Stand-in for the Unity socket.io plug-in (SocketIOComponent, SocketIOEvent): the socket.io work is done by
// the SocketIOClient package; events that arrive are queued and handed to their handlers in Update.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;
using UnityEngine;

namespace SocketIO
{
	public class SocketIOEvent
	{
		public string name;
		public JSONObject data;

		public SocketIOEvent(string name, JSONObject data)
		{
			this.name = name;
			this.data = data;
		}
	}

	public class SocketIOComponent : MonoBehaviour
	{
		// "http://127.0.0.1:<port>", or a ws:// url such as "ws://127.0.0.1:<port>/socket.io/?EIO=4&transport=websocket":
		// only the scheme, host and port are used; the socket.io path is the default /socket.io.
		public string url;

		private readonly Dictionary<string, List<Action<SocketIOEvent>>> handlers = new Dictionary<string, List<Action<SocketIOEvent>>>();
		private readonly ConcurrentQueue<Action> inbox = new ConcurrentQueue<Action>();
		private SocketIOClient.SocketIO client;
		private Task chain = Task.CompletedTask;  // connect, emits and disconnect run one after another
		private bool closed;

		void Start()
		{
			if (string.IsNullOrEmpty(url))
			{
				Debug.LogError("SocketIO: no url set");
				return;
			}
			Uri server = BaseUri(url);
			client = new SocketIOClient.SocketIO(server);
			client.OnAny(OnAnyEvent);
			client.OnConnected += (sender, e) => inbox.Enqueue(() => Debug.Log("SocketIO: connected to " + server));
			client.OnDisconnected += (sender, reason) => inbox.Enqueue(() => Debug.Log("SocketIO: disconnected (" + reason + ")"));
			SocketIOClient.SocketIO connecting = client;
			Then("connect", () => connecting.ConnectAsync());
		}

		void Update()
		{
			Action next;
			while (inbox.TryDequeue(out next))
				next();
		}

		void OnDestroy()
		{
			Close();
		}

		void OnApplicationQuit()
		{
			Close();
		}

		public void On(string ev, Action<SocketIOEvent> callback)
		{
			List<Action<SocketIOEvent>> list;
			if (!handlers.TryGetValue(ev, out list))
				handlers[ev] = list = new List<Action<SocketIOEvent>>();
			list.Add(callback);
		}

		public void Emit(string ev)
		{
			Emit(ev, null);
		}

		// Sends the object as the event's one argument; "disconnect" (reserved by socket.io) leaves the server.
		public void Emit(string ev, JSONObject data)
		{
			if (client == null || closed)
				return;
			if (ev == "disconnect")
			{
				Close();
				return;
			}
			SocketIOClient.SocketIO sending = client;
			if (data == null)
				Then(ev, () => sending.EmitAsync(ev));
			else
				Then(ev, () => sending.EmitAsync(ev, new object[] { data.element }));
		}

		private void Close()
		{
			if (client == null || closed)
				return;
			closed = true;
			SocketIOClient.SocketIO closing = client;
			Then("disconnect", async () => { await closing.DisconnectAsync(); closing.Dispose(); });
			chain.Wait(TimeSpan.FromSeconds(2));
		}

		private void Then(string what, Func<Task> step)
		{
			chain = chain.ContinueWith(previous => step()).Unwrap().ContinueWith(done =>
			{
				if (done.IsFaulted)
					inbox.Enqueue(() => Debug.LogWarning("SocketIO: " + what + " failed: " + done.Exception.GetBaseException().Message));
			});
		}

		// Runs on a socket thread: only queues the event.
		private Task OnAnyEvent(string ev, SocketIOClient.IEventContext context)
		{
			JSONObject data = null;
			try
			{
				data = new JSONObject(context.GetValue<JsonElement>(0));
			}
			catch (Exception)
			{
				// the event carries no argument
			}
			SocketIOEvent received = new SocketIOEvent(ev, data);
			inbox.Enqueue(() => Dispatch(received));
			return Task.CompletedTask;
		}

		private void Dispatch(SocketIOEvent received)
		{
			List<Action<SocketIOEvent>> list;
			if (handlers.TryGetValue(received.name, out list))
				foreach (Action<SocketIOEvent> handler in list.ToArray())
					handler(received);
		}

		private static Uri BaseUri(string address)
		{
			Uri given = new Uri(address);
			string scheme = given.Scheme == "https" || given.Scheme == "wss" ? "https" : "http";
			return new Uri(scheme + "://" + given.Authority);
		}
	}
}
