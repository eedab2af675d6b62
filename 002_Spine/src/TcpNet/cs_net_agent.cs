using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace TcpNet
{
	/// <summary>
	/// Socket client of the game server, a component on the net_agnet object. Frames are a 2-byte
	/// body length followed by the body in BitConverter's byte order, as FlashRequestBase writes
	/// them; a received body starts with the 2-byte protocol id that FlashResponseBase reads.
	/// Connecting and receiving run on a background thread; every event reaches the receiver on the
	/// main thread from Update. A heartbeat goes out every LIFE_PACKET_INTERVAL seconds, and a
	/// connection that gets no life packet back for LIFE_PACKET_TIME_OUT seconds is dropped as timed
	/// out.
	/// </summary>
	public class cs_net_agent : MonoBehaviour
	{
		public const int CONNECT_TIME_OUT_MS = 10000;
		public const float LIFE_PACKET_INTERVAL = 10f;
		public const float LIFE_PACKET_TIME_OUT = 30f;

		private enum EventKind { ConnectSuccess, ConnectError, Close, Packet }

		private struct NetEvent
		{
			public int session;
			public EventKind kind;
			public bool clientDrive;
			public string message;
			public byte[] data;
		}

		private static cs_net_agent _instance;
		public static cs_net_agent getInstance { get { return _instance; } }

		private INetReceiver _receiver;
		private readonly object _lock = new object();
		private readonly Queue<NetEvent> _events = new Queue<NetEvent>();
		// Each connect starts a new session; events of an older session are dropped, so a socket
		// closed on purpose never reports back.
		private int _session;
		private TcpClient _client;
		private NetworkStream _stream;
		private bool _connected;
		private float _lastLifeTime;
		private float _lastSendLifeTime;

		void Awake()
		{
			_instance = this;
			// A rebuilt agent has no parent, and it must outlive the scene change that follows a
			// lost connection.
			DontDestroyOnLoad(gameObject);
		}

		void OnDestroy()
		{
			closeSocket();
			if (_instance == this)
			{
				_instance = null;
			}
		}

		public void setCallbackProcBase(INetReceiver receiver)
		{
			_receiver = receiver;
		}

		public bool isConnected()
		{
			return _connected;
		}

		/// <summary>
		/// Drops any current connection without a report, then connects in the background and sends
		/// firstPacket (the login) as soon as the socket is open. Success or failure is reported to
		/// the receiver from Update.
		/// </summary>
		public void connect(string ip, int port, FlashRequestWithStr firstPacket)
		{
			closeSocket();
			int session;
			TcpClient client = new TcpClient();
			client.NoDelay = true;
			lock (_lock)
			{
				session = ++_session;
				_client = client;
			}
			byte[] first = firstPacket != null ? firstPacket.getPacketData().getSendBytesArray() : null;
			Thread thread = new Thread(() => run(session, client, ip, port, first));
			thread.IsBackground = true;
			thread.Name = "cs_net_agent";
			thread.Start();
		}

		public void send(FlashRequestWithStr rq)
		{
			if (!_connected)
			{
				if (GameConfig.DEBUG) Debug.LogWarning("[cs_net_agent] send while not connected");
				return;
			}
			byte[] bytes = rq.getPacketData().getSendBytesArray();
			NetworkStream stream;
			int session;
			lock (_lock)
			{
				stream = _stream;
				session = _session;
			}
			try
			{
				lock (stream)
				{
					stream.Write(bytes, 0, bytes.Length);
				}
			}
			catch (Exception e)
			{
				push(new NetEvent { session = session, kind = EventKind.Close, clientDrive = false, message = e.Message });
			}
		}

		/// <summary>
		/// Closes the connection. With reconnect the close is not reported, because a new connect
		/// follows at once; otherwise the receiver gets onSvrConnectClose(false), which sends the
		/// game back to the login scene.
		/// </summary>
		public void disconnect(bool reconnect)
		{
			bool wasOpen = _connected || _client != null;
			closeSocket();
			if (wasOpen && !reconnect && _receiver != null)
			{
				_receiver.onSvrConnectClose(false);
			}
		}

		/// <summary>
		/// The server answered a heartbeat, so the connection is alive.
		/// </summary>
		public void recvLifePacket()
		{
			_lastLifeTime = Time.realtimeSinceStartup;
		}

		/// <summary>
		/// Makes the next Update treat the connection as timed out.
		/// </summary>
		public void forceSetTimeOut()
		{
			_lastLifeTime = Time.realtimeSinceStartup - LIFE_PACKET_TIME_OUT - 1f;
		}

		public void destory()
		{
			closeSocket();
			Destroy(gameObject);
		}

		void Update()
		{
			while (true)
			{
				NetEvent e;
				lock (_lock)
				{
					if (_events.Count == 0) break;
					e = _events.Dequeue();
					if (e.session != _session) continue;
				}
				dispatch(e);
			}

			if (_connected)
			{
				float now = Time.realtimeSinceStartup;
				if (now - _lastLifeTime > LIFE_PACKET_TIME_OUT)
				{
					// The client gave up on a silent server: a client-driven close.
					if (GameConfig.DEBUG) Debug.LogWarning("[cs_net_agent] life packet time out");
					closeSocket();
					if (_receiver != null) _receiver.onSvrConnectClose(true);
				}
				else if (now - _lastSendLifeTime >= LIFE_PACKET_INTERVAL)
				{
					_lastSendLifeTime = now;
					cs_net_sender.getInstance.sendLifePacket();
				}
			}
		}

		private void dispatch(NetEvent e)
		{
			switch (e.kind)
			{
				case EventKind.ConnectSuccess:
					_connected = true;
					_lastLifeTime = _lastSendLifeTime = Time.realtimeSinceStartup;
					if (_receiver != null) _receiver.onSvrConnectSuccess();
					break;
				case EventKind.ConnectError:
					closeSocket();
					if (_receiver != null) _receiver.onSvrConnectError(e.message);
					break;
				case EventKind.Close:
					if (GameConfig.DEBUG) Debug.LogWarning("[cs_net_agent] connection closed: " + e.message);
					closeSocket();
					if (_receiver != null) _receiver.onSvrConnectClose(e.clientDrive);
					break;
				case EventKind.Packet:
					byte[] data = e.data;
					FlashResponseBase prt = new FlashResponseBase(ref data, data.Length);
					if (_receiver != null) _receiver.onSvrNetEvent(prt.prt, prt);
					break;
			}
		}

		private void push(NetEvent e)
		{
			lock (_lock)
			{
				_events.Enqueue(e);
			}
		}

		private void closeSocket()
		{
			TcpClient client;
			lock (_lock)
			{
				client = _client;
				_client = null;
				_stream = null;
				// Pending events of this session are now stale.
				++_session;
			}
			_connected = false;
			if (client != null)
			{
				client.Close();
			}
		}

		/// <summary>
		/// Background thread: connect, send the first packet, then read frames until the socket
		/// closes.
		/// </summary>
		private void run(int session, TcpClient client, string ip, int port, byte[] first)
		{
			NetworkStream stream;
			try
			{
				if (!client.ConnectAsync(ip, port).Wait(CONNECT_TIME_OUT_MS))
				{
					throw new TimeoutException("connect time out " + ip + ":" + port);
				}
				stream = client.GetStream();
				if (first != null)
				{
					stream.Write(first, 0, first.Length);
				}
				lock (_lock)
				{
					if (session != _session) return;
					_stream = stream;
				}
			}
			catch (Exception e)
			{
				Exception inner = e is AggregateException && e.InnerException != null ? e.InnerException : e;
				push(new NetEvent { session = session, kind = EventKind.ConnectError, message = inner.Message });
				return;
			}
			push(new NetEvent { session = session, kind = EventKind.ConnectSuccess });

			byte[] head = new byte[2];
			try
			{
				while (true)
				{
					if (!readFully(stream, head, 2)) break;
					int size = BitConverter.ToUInt16(head, 0);
					byte[] body = new byte[size];
					if (!readFully(stream, body, size)) break;
					push(new NetEvent { session = session, kind = EventKind.Packet, data = body });
				}
				push(new NetEvent { session = session, kind = EventKind.Close, clientDrive = false, message = "closed by server" });
			}
			catch (Exception e)
			{
				push(new NetEvent { session = session, kind = EventKind.Close, clientDrive = false, message = e.Message });
			}
		}

		private static bool readFully(NetworkStream stream, byte[] buf, int size)
		{
			int got = 0;
			while (got < size)
			{
				int n = stream.Read(buf, got, size - got);
				if (n <= 0) return false;
				got += n;
			}
			return true;
		}
	}
}
