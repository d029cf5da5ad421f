// Stand-in for the engine's UNet NetworkManager (not the real engine): one process, no sockets; a host is server and local client at once.
namespace UnityEngine.Networking
{
    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;
        public string networkAddress = "localhost";
        public int networkPort = 7777;
        public bool isNetworkActive;
        public object matchMaker;   // no matchmaking service here: always null
        public GameObject playerPrefab;
        public string onlineScene = "", offlineScene = "";
        public NetworkClient client;
        System.Collections.Generic.List<GameObject> players = new System.Collections.Generic.List<GameObject>();

        // A second manager destroys itself (hidden at once so Find reaches the kept one); the first survives scene loads.
        void Awake()
        {
            if (singleton != null && singleton != this) { gameObject.SetActive(false); Destroy(gameObject); return; }
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }

        public bool StartServer() { Begin(false); return true; }
        public virtual NetworkClient StartHost() { Begin(true); return client; }

        // Records where it would connect; nothing answers in this process, so nothing is spawned.
        public NetworkClient StartClient()
        {
            NetworkClient.active = isNetworkActive = true;
            return client = new NetworkClient { serverIp = networkAddress, serverPort = networkPort };
        }

        void Begin(bool host)
        {
            NetworkServer.active = isNetworkActive = true;
            if (host) { NetworkClient.active = true; client = new NetworkClient { serverIp = "localhost", serverPort = networkPort, isConnected = true }; }
            if (string.IsNullOrEmpty(onlineScene) || onlineScene == EngineHost.ActiveScene) { if (host) AddPlayer(); return; }
            EngineHost.SceneLoaded -= OnSceneLoaded;
            if (host) EngineHost.SceneLoaded += OnSceneLoaded;
            Application.LoadLevel(onlineScene);
        }

        void OnSceneLoaded(string scene)
        {
            if (scene != onlineScene) return;
            EngineHost.SceneLoaded -= OnSceneLoaded;
            if (this && NetworkClient.active) AddPlayer();
        }

        void AddPlayer()
        {
            if (playerPrefab == null) return;
            GameObject p = (GameObject)Instantiate(playerPrefab, Vector3.zero, Quaternion.identity);
            players.Add(p);
            foreach (NetworkBehaviour nb in p.GetComponentsInChildren<NetworkBehaviour>(true)) nb.SetNetworkRole(true, true, true);
        }

        // Stops the server and the client alike: the spawned players go, then the offline scene loads if set.
        public void StopHost() { Stop(true); }

        void Stop(bool loadOffline)
        {
            EngineHost.SceneLoaded -= OnSceneLoaded;
            bool was = isNetworkActive;
            foreach (GameObject p in players) if (p) Destroy(p);
            players.Clear();
            NetworkServer.active = NetworkClient.active = isNetworkActive = false;
            client = null;
            if (was && loadOffline && !string.IsNullOrEmpty(offlineScene)) Application.LoadLevel(offlineScene);
        }

        // Host control (tests / EngineHost.Reset): ends any session and forgets the singleton.
        public static void Shutdown()
        {
            if ((object)singleton != null) singleton.Stop(false);
            singleton = null;
            NetworkServer.active = NetworkClient.active = false;
        }
    }

    public class NetworkServer { public static bool active { get; internal set; } }

    public class NetworkClient
    {
        public static bool active { get; internal set; }
        public string serverIp { get; internal set; }
        public int serverPort { get; internal set; }
        public bool isConnected { get; internal set; }
    }
}
