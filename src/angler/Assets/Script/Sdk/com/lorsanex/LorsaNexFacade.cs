/*
 * Bridges the game to a native account, payment, analytics and tracking-permission SDK through
 * extern functions, and turns its callback-style replies into awaitable tasks. Each async request
 * registers a one-shot handler in a shared static dictionary under a fixed key, calls into native
 * code, and awaits a TaskCompletionSource. The matching string-receiving method (LoginResult,
 * PayResult and the rest) completes that task after parsing the reply, then removes the key.
 * Logged-in state is the static AccountInfo, which is also persisted as JSON in PlayerPrefs so a
 * later launch can log in by token and keep its set of linked account types.
 */
using asap.core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace lorsanex
{
    /// <summary>
    /// Singleton component reached through Instance; because its account and pending-handler fields
    /// are static, every instance shares them.
    /// </summary>
    public class LorsaNexFacade : MonoBehaviour
    {
        /// <summary>
        /// 登录账号登录信息
        /// </summary>
        private static AccountInfo _accountInfo = null;//token userId，

        /// <summary>
        /// One pending handler per result key; Dictionary.Add throws if the key is already present,
        /// so a second request of the same kind must not start before the first reply arrives and
        /// its key is removed.
        /// </summary>
        private static IDictionary<string, Action<ITYSdkCallback>> callbacks = new Dictionary<string, Action<ITYSdkCallback>>();

        public static AccountInfo TYAccountInfo { get => _accountInfo; }

        /// <summary>
        /// Holds the logged-in user, the channel used to log in, and the set of account types
        /// linked to it, and round-trips them through PlayerPrefs.
        /// </summary>
        public class AccountInfo
        {
            /// <summary>
            /// Maps the channel strings reported by native login to account types; Save also uses
            /// it in reverse to write the channel back as a string, and none has no entry.
            /// </summary>
            private static Dictionary<string, EAccoutType> accoutTypeMap = new Dictionary<string, EAccoutType>
            {
                {"google",EAccoutType.hwGoogle },
                {"fb",EAccoutType.hwFacebook },
                {"tyGuest",EAccoutType.hwGuest },
                {"ios13",EAccoutType.Apple },
            };
            /// <summary>
            /// Single PlayerPrefs slot, so only one saved account exists at a time and each Save
            /// overwrites the last.
            /// </summary>
            const string KEY_ACCOUNT_INFO = "KEY_ACCOUNT_INFO";
            public int userId;
            public string token;
            public string jwtToken;
            public string strUserId { get => userId.ToString(); }

            /// <summary>
            /// Write-only; an unmapped string makes the dictionary indexer throw
            /// KeyNotFoundException, and a mapped one also joins the linked set, so an account
            /// built this way is always linked to its own login channel.
            /// </summary>
            public string channelstr
            {
                set 
                { 
                    channel = accoutTypeMap[value];
                    linkedAccout.Add(channel);
                }
            }
            public EAccoutType channel { get; private set; }
            public HashSet<EAccoutType> linkedAccout = new HashSet<EAccoutType>();
            /// <summary>
            /// Adding a type that is already present leaves the set unchanged.
            /// </summary>
            public void AddLinkedAccount(EAccoutType accoutType)
            {
                if (!linkedAccout.Contains(accoutType))
                {
                    linkedAccout.Add(accoutType);
                }
            }
            /// <summary>
            /// Unlike channelstr, an unmapped channel string is ignored here instead of throwing.
            /// </summary>
            public void AddLinkedAccount(string channel)
            {
                if (accoutTypeMap.TryGetValue(channel, out EAccoutType accoutType))
                {
                    if(!linkedAccout.Contains(accoutType))
                    { 
                        linkedAccout.Add(accoutType);
                    }
                }
            }
            /// <summary>
            /// Serializes every field into one JSON string; channel is written via reverse lookup,
            /// so it must be one of the four mapped types, because First throws when nothing
            /// matches.
            /// </summary>
            public void Save()
            {
                var accoutstr = new JObject();
                accoutstr["channel"] = accoutTypeMap.First(x => x.Value == channel).Key;
                accoutstr["token"] = token;
                accoutstr["userId"] = userId;
                accoutstr["jwtToken"] = jwtToken;
                // Stored as comma-joined enum names, e.g. "hwGuest,hwGoogle", which
                // GetSavedAccoutInfo splits and parses back with Enum.Parse.
                accoutstr["linkedAccout"] = string.Join(",", linkedAccout.Select(x => x.ToString()));
                PlayerPrefs.SetString(KEY_ACCOUNT_INFO, accoutstr.ToString());
            }
            public static void Remove()
            {
                PlayerPrefs.DeleteKey(KEY_ACCOUNT_INFO);
            }
            /// <summary>
            /// Returns null when no account was ever saved or it was removed by Logout.
            /// </summary>
            public static AccountInfo GetSavedAccoutInfo()
            {
                if (PlayerPrefs.HasKey(KEY_ACCOUNT_INFO))
                {
                    var jsonstr = PlayerPrefs.GetString(KEY_ACCOUNT_INFO);
                    var accoutstr = JObject.Parse(jsonstr);
                    // Initializers run in order: channelstr first seeds the set with the login
                    // channel, then the linkedAccout assignment replaces that set with the stored
                    // list, which Save wrote with the channel already included.
                    var accountinfo = new AccountInfo()
                    {
                        userId = (int)accoutstr["userId"],
                        token = (string)accoutstr["token"],
                        channelstr = (string)accoutstr["channel"],
                        jwtToken = (string)accoutstr["jwtToken"],
                        linkedAccout =
                        accoutstr["linkedAccout"].ToString()
                        .Split(',')
                        .Select(x =>
                        (EAccoutType)Enum.Parse(typeof(EAccoutType), x))
                        .ToHashSet()
                    };
                    return accountinfo;
                }
                return null;
            }
        }

        private static LorsaNexFacade _instance;

        /// <summary>
        /// Lazily creates a persistent GameObject carrying this component on first access;
        /// DontDestroyOnLoad keeps it, and the pending handlers it resolves, alive across scene
        /// loads.
        /// </summary>
        public static LorsaNexFacade Instance
        {
            get
            {
                if (_instance == null)
                {
                    GameObject singletonObject = new GameObject("LorsaNexFacade");
                    _instance = singletonObject.AddComponent<LorsaNexFacade>();
                    DontDestroyOnLoad(_instance.gameObject);
                }
                return _instance;
            }
        }
        public void Init()
        {
        }
        
        
        /// <summary>
        /// True from a successful LoginResult until Logout.
        /// </summary>
        public static bool IsLoggedIn { get { return _accountInfo != null; } }

        /// <summary>
        /// 退出登录,清除本地退出登录数据
        /// </summary>
        public void Logout()
        {
            Debug.Log("Logout");
            // The native channel logout runs only when an account is in memory, but memory and the
            // saved record are cleared either way.
            if (_accountInfo != null)
            {
                UnityBridgeFunc.UnityLogOutByChannel(_accountInfo.channel);
            }
            _accountInfo = null;
            AccountInfo.Remove();
        }

        /// <summary>
        ///  登录进游戏
        /// </summary>
        public async Task<LoginInfo> Login(EAccoutType accoutType)
        {
            // Login completes only when LoginResult is called; the task carries code and
            // isSuccess, and userId when code is 0.
            var taskSource = new TaskCompletionSource<LoginInfo>();
            callbacks.Add("LoginResult", (callback) => { taskSource.SetResult((LoginInfo)callback); });
            // Dispatches to the native login for the chosen type; none matches no case, so nothing
            // is started natively.
            UnityBridgeFunc.UnityLogin(accoutType);
            return await taskSource.Task;
        }

        /// <summary>
        /// 用token登录进游戏
        /// </summary>
        public async Task<LoginInfo> LoginByToken()
        {
            // Reuses the token from the last Save; with nothing saved it returns at once with a
            // default LoginInfo (isSuccess false, code 0) and never calls native code.
            var accout = AccountInfo.GetSavedAccoutInfo();
            if (accout == null)
            {
                return new LoginInfo();
            }
            var taskSource = new TaskCompletionSource<LoginInfo>();
            callbacks.Add("LoginResult", (callback) => { taskSource.SetResult((LoginInfo)callback); });
            UnityBridgeFunc.UnityLoginByTokenFun(accout.token);
            return await taskSource.Task;
        }

        /// <summary>
        /// Receives the native login reply JSON, updates account state, then completes whichever
        /// Login or LoginByToken call is pending.
        /// </summary>
        public void LoginResult(string json)
        {
            Debug.Log("[LorsaNexFacade] Login callback:");
            var result = new LoginInfo();
            var r = JObject.Parse(json);
            // A nonzero code skips all account updates, so the caller gets isSuccess false with
            // that code.
            int code = (int)r["code"];
            result.code = code;
            if (code == 0)
            {
                var loginResult = r["respObj"]["result"];
                int userId = (int)loginResult["userId"];
                string token = (string)loginResult["token"];
                string jwttoken = (string)loginResult["jwttoken"];
                string channel = (string)loginResult["loginChannelTypeC"];
                var savedAccout = AccountInfo.GetSavedAccoutInfo();
                // Trace: saved userId 42 and a reply for userId 42 through Google merges into the
                // saved record, keeping its original channel and linked set and adding Google; a
                // reply for userId 77 discards it and starts a fresh record linked only to the
                // reply's channel.
                if (savedAccout == null || savedAccout.userId != userId)
                {
                    _accountInfo = new AccountInfo()
                    {
                        userId = userId,
                        token = token,
                        jwtToken = jwttoken,
                        channelstr = channel
                    };
                    _accountInfo.Save();
                }
                else
                {
                    // Token and jwt token are always refreshed from the reply, because the saved
                    // ones are from an earlier session.
                    savedAccout.token = token;
                    savedAccout.jwtToken = jwttoken;
                    savedAccout.AddLinkedAccount(channel);
                    savedAccout.Save();
                    _accountInfo = savedAccout;
                }

                result.isSuccess = true;
                result.userId = _accountInfo.userId;
                // Runs after _accountInfo is set, so the analytics user id is the one just logged
                // in.
                SetUserInfo();
            }
            // Handler is invoked before removal, so the key stays taken until the awaiting task
            // has been given its result.
            if (callbacks.TryGetValue("LoginResult", out var callback))
            {
                callback(result);
                callbacks.Remove("LoginResult");
            }
        }

        /// <summary>
        /// Passes the user id as a string to native analytics; does nothing while logged out.
        /// </summary>
        void SetUserInfo()
        {
            if (_accountInfo == null)
            {
                return;
            }
            UnityBridgeFunc.SetGaUserInfo(_accountInfo.strUserId);
        }

        //替换TYSDK游戏账号与其他账号的关联关系,只支持FaceBook、GG、Apple账号
        public async Task<bool> LinkAccount(EAccoutType accoutType)
        {
            // Not logged in yields false with no native call, and a type already in the linked set
            // yields true with no native call.
            if (_accountInfo == null)
            {
                return false;
            }
            if (_accountInfo.linkedAccout.Contains(accoutType))
            {
                return true;
            }
            var taskSource = new TaskCompletionSource<LinkResult>();
            callbacks.Add("LinkAccoutResult", (callback) => { taskSource.SetResult((LinkResult)callback); });
            UnityBridgeFunc.LinkAccount(accoutType);
            // Resolved by LinkAccoutResult, whose native reply is reduced to a success flag.
            var result = await taskSource.Task;
            if (result.isSuccess)
            {
                // On success the saved record is reloaded, updated and saved, then becomes the
                // in-memory account; if nothing is saved, memory is left as is but true is still
                // returned.
                var saveAccout = AccountInfo.GetSavedAccoutInfo();
                if (saveAccout != null)
                {
                    saveAccout.AddLinkedAccount(accoutType);
                    saveAccout.Save();
                    _accountInfo = saveAccout;
                }
            }
            return result.isSuccess;
        }

        public void LinkAccoutResult(string codestr)
        {
            var result = new LinkResult();
            // Only the exact string "1" counts as success; any other reply, including empty, is a
            // failure.
            result.isSuccess = codestr == "1";
            if (callbacks.TryGetValue("LinkAccoutResult", out var callback))
            {
                callback(result);
                callbacks.Remove("LinkAccoutResult");
            }
        }

        //检测是否链接GG Facebook账户
        public async Task<bool> LinkCheck(EAccoutType accoutType)
        {
            // Same short-circuits as LinkAccount: false when logged out, true when the type is
            // already recorded as linked.
            if (_accountInfo == null)
            {
                return false;
            }
            if (_accountInfo.linkedAccout.Contains(accoutType))
            {
                return true;
            }
            var taskSource = new TaskCompletionSource<LinkCheckInfo>();
            callbacks.Add("CheckLinkResult", (callback) => { taskSource.SetResult((LinkCheckInfo)callback); });
            UnityBridgeFunc.LinkCheck(accoutType);
            var res = await taskSource.Task;
            var linkResult = res.code;
            // A confirmed link is cached in the in-memory account and saved, so the next check for
            // this type returns true without asking native code.
            if (linkResult == 1 &&
                !_accountInfo.linkedAccout.Contains(accoutType))
            {
                _accountInfo.linkedAccout.Add(accoutType);
                _accountInfo.Save();
            }
            if (linkResult == -1)
            {
                Debug.LogError("[LorsaNexFacade] CheckLinkResult error");//检验时网络出错
            }
            return linkResult == 1;//1已绑定
        }

        /// <summary>
        /// The reply code is parsed only when a check is pending; a non-numeric string makes
        /// int.Parse throw.
        /// </summary>
        public void CheckLinkResult(string codestr)
        {
            if (callbacks.TryGetValue("CheckLinkResult", out var callback))
            {
                var result = new LinkCheckInfo();
                result.code = int.Parse(codestr);
                callback(result);
                callbacks.Remove("CheckLinkResult");
            }
        }

        /// <summary>
        /// 敏感信息，跳转解绑账号接口
        /// </summary>
        public void Signout()
        {
            // Requires a logged-in account, since the user id and token are read from _accountInfo
            // without a null check.
            List<string> Params = new List<string>();
            string globalServerUrl = "https://sdk-online.example";
            // The configured server value, defaulting to the global one, selects which of two
            // cancellation pages opens: the first when it equals the default, the second
            // otherwise.
            string serverurl = GContext.container.Resolve<asap.core.IConfig>(null).Get<string>("AGG_SERVER", globalServerUrl);
            string url = serverurl == globalServerUrl ? "https://account-service.example/template/appCancel/note.html" :
                "https://account-service-test.example/appCancel/note.html";
            Params.Add("sdkurl=" + serverurl);
            Params.Add("appid=YOUR_APP_ID");
            Params.Add("clientid=YOUR_CLIENT_ID");
            Params.Add(string.Format("uid={0}", _accountInfo.userId));
            Params.Add("roleid=0");
            Params.Add("gameid=YOUR_GAME_ID");
            Params.Add("cloudid=128");
            Params.Add("gamename=FishingTravel");
            Params.Add("certification=0");
            Params.Add("ischannel=1");
            Params.Add("tysdktoken=" + _accountInfo.token);
            // 对参数按ascii排序
            Params.Sort();
            // 拼接 &
            string concatenatedString = string.Join("&", Params);
            //拼接appsecret
            concatenatedString += "YOUR_APP_SECRET";
            //计算md5
            string md5Hash = CalculateMD5Hash(concatenatedString);
            //组合url，sign ,所有请求默认加isAbroad=1&lan=en
            string ultimateurl = url + "?" + string.Join("&", Params) + "&sign=" + md5Hash + "&isAbroad=1&lan=en";
            Debug.Log("[LorsaNexFacade:Signout] url \n" + url);
            Application.OpenURL(ultimateurl);
        }

        /// <summary>
        /// Returns the digest as lowercase hex, two characters per byte, so the 16-byte MD5 becomes
        /// a 32-character string.
        /// </summary>
        private string CalculateMD5Hash(string input)
        {
            using (MD5 md5 = MD5.Create())
            {
                byte[] hashBytes = md5.ComputeHash(Encoding.Default.GetBytes(input));
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < hashBytes.Length; i++)
                {
                    sb.Append(hashBytes[i].ToString("x2"));
                }
                return sb.ToString();
            }
        }
        /// <summary>
        /// ATT接受权限情况
        /// </summary>
        public bool IsAttAccepted()
        {
            // True only for status 2, so not-yet-asked (0), restricted (1) and denied (3) all
            // count as not accepted.
            return UnityBridgeFunc.GetATT() == 2;
        }

        /// <summary>
        /// 系统弹框，请求ATT权限
        /// </summary>
        /// <returns></returns>
        public async Task<ATTInfo> RequestATT()
        {
            // Completes when RequestATTResult is called with the user's answer.
            var taskSource = new TaskCompletionSource<ATTInfo>();
            callbacks.Add("RequestATT", (callback) => { taskSource.SetResult((ATTInfo)callback); });
            UnityBridgeFunc.RequestATT();
            return await taskSource.Task;
        }

        /// <summary>
        /// 请求ATT权限回调 1 已接受，0 未接受
        /// </summary>
        /// <param name="codestr"></param>
        public void RequestATTResult(string codestr)
        {
            // Only the string "1" maps to accepted; any other reply is treated as not accepted.
            if (callbacks.TryGetValue("RequestATT", out var callback))
            {
                var result = new ATTInfo();
                result.isAccepted = codestr == "1";
                callback(result);
                callbacks.Remove("RequestATT");
            }
        }

        /// <summary>
        /// Passes the event type, name and content straight to native analytics with no local
        /// checks.
        /// </summary>
        public void EventTrack(int type, string name,string content)
        {
            UnityBridgeFunc.GAReportParams(type, name, content);
        }

        /// <summary>
        /// Logged out returns code "-1" with no native call; otherwise a fresh GUID order id is
        /// created and sent with the purchase.
        /// </summary>
        public async Task<PaymentInfo> Pay(SKUDetail prod, int count, float usdprice)
        {
            if (!IsLoggedIn)
            {
                return new PaymentInfo()
                {
                    code = "-1",
                    msg = "未登录",
                };
            }
            string orderId = Guid.NewGuid().ToString();
            var data = new Dictionary<string, object>();
            // The app info is Base64 of JSON with the UTC tick count and the total, e.g. price
            // "0.99" and count 2 give sum 1.98.
            data.Add("paytime", DateTime.UtcNow.Ticks);
            data.Add("sum", prod.ProdPrice * count);
            string appInfo = JsonConvert.SerializeObject(data);
            appInfo = Convert.ToBase64String(Encoding.UTF8.GetBytes(appInfo));
            string productId = prod.ProdID;
            // The USD price passed in is what is sent and reported back as price, not the SKU's
            // own price string.
            string productPrice = usdprice.ToString();
            string productName = prod.title;

            var taskSource = new TaskCompletionSource<PaymentInfo>();
            callbacks.Add("PayResult", (callback) => { taskSource.SetResult((PaymentInfo)callback); });
            UnityBridgeFunc.UnityKnow(_accountInfo.strUserId, productId,
                productPrice, productName, count.ToString(), orderId, appInfo);
            var pinfo = await taskSource.Task;
            // PayResult fills only code and msg, so the order details are stamped on here from
            // local values after the reply.
            pinfo.count = count;
            pinfo.orderId = orderId;
            pinfo.productId = productId;
            pinfo.price = productPrice;
            return pinfo;
        }

        public void PayResult(string json)
        {
            Debug.Log("[LorsaNexFacade] pay callback:" + json);
            var r = JObject.Parse(json);
            var result = new PaymentInfo();
            // A code of "0" is what PaymentInfo.isSuccess treats as success; errStr becomes msg.
            result.code = r["code"].ToString();
            result.msg = r["errStr"].ToString();
            if (callbacks.TryGetValue("PayResult", out var callback))
            {
                callback(result);
                callbacks.Remove("PayResult");
            }
        }

        public async Task<ProductListInfo> GetSKUList()
        {
            // Logged out returns code -1 without asking native code.
            if (!IsLoggedIn)
            {
                return new ProductListInfo()
                {
                    code = -1,
                    msg = "未登录"
                };
            }
            var taskSource = new TaskCompletionSource<ProductListInfo>();
            callbacks.Add("SKUListResult", (callback) => { taskSource.SetResult((ProductListInfo)callback); });
            UnityBridgeFunc.GetSKUList();
            return await taskSource.Task;
        }
        public void SKUListResult(string json)
        {
            Debug.Log("[LorsaNexFacade] GetSKUList callback");
            var r = JObject.Parse(json);
            // On any nonzero code the result keeps its default code 1 and null products, so
            // callers see failure without the native code.
            int code = int.Parse(r["code"].ToString());
            var result = new ProductListInfo();
            if (code == 0)
            {
                // respObj is expected to be a JSON array of products, parsed by ReadSKUFromJson.
                string skulist = r["respObj"].ToString();
                result.code = code;
                result.ReadSKUFromJson(skulist);
            }
            if (callbacks.TryGetValue("SKUListResult", out var callback))
            {
                callback(result);
                callbacks.Remove("SKUListResult");
            }

        }
    }
    /// <summary>
    /// Login outcome; isSuccess and userId are set only when the reply code was 0.
    /// </summary>
    public class LoginInfo : ITYSdkCallback
    {
        public bool isSuccess;
        public int userId;
        public string msg;
        public int code;
        public string StrUserId { get { return userId.ToString(); } }
    }
    public class LinkResult : ITYSdkCallback
    {
        public bool isSuccess;
    }
    public class LinkCheckInfo : ITYSdkCallback
    {
        public int code;
    }
    /// <summary>
    /// 支付完成回调数据
    /// </summary>
    public class PaymentInfo : ITYSdkCallback
    {
        /// <summary>
        /// Success is derived from the string code, so "0" is success and "-1" (not logged in) or
        /// any other code is failure.
        /// </summary>
        public bool isSuccess => code == "0";
        public int count;
        public string orderId;//订单ID
        public string productId;//商品ID
        public string price;//商品价格
        public string code;
        public string msg;
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    /// <summary>
    /// 支付商品详情
    /// </summary>
    public class ProductListInfo : ITYSdkCallback
    {
        /// <summary>
        /// Defaults to 1 so a result that never parsed a successful list reads as failure.
        /// </summary>
        public int code = 1;
        public string msg = string.Empty;
        public List<SKUDetail> products;
        /// <summary>
        /// Replaces products with one SKUDetail per array element; the native keys differ from the
        /// field names (localizedTitle becomes title, productIdentifier becomes ProdKey), and type
        /// is never filled.
        /// </summary>
        public void ReadSKUFromJson(string json)
        {
            var arr = JArray.Parse(json);
            products = arr.Select(x => new SKUDetail()
            {
                price = x["price"].ToString(),
                productId = x["productId"].ToString(),
                price_currency_code = x["LocaleCurrencyCode"].ToString(),
                localeCurrencySymbol = x["localeCurrencySymbol"].ToString(),
                localizedDescription = x["localizedDescription"].ToString(),
                title = x["localizedTitle"].ToString(),
                ProdKey = x["productIdentifier"].ToString(),
            }).ToList();
        }
    }
    /// <summary>
    /// 支付商品SKU信息
    /// </summary>
    public class SKUDetail
    {
        public string price;
        public string productId;
        public string price_currency_code;
        public string localeCurrencySymbol;
        public string localizedDescription;
        public string title;
        public string type;
        public string ProdKey;
        public string ProdPriceStr { get => price; }
        /// <summary>
        /// Parsed on each read from the price string, so a non-numeric price throws when Pay reads
        /// it.
        /// </summary>
        public float ProdPrice { get => float.Parse(price); }
        public string ProdID { get => productId; }
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
    public class ATTInfo : ITYSdkCallback
    {
        public bool isAccepted;        
    }
    /// <summary>
    /// Extern functions resolved from the app binary itself ("__Internal", the form Unity uses for
    /// statically linked iOS plugins), plus small switches that pick one per account type.
    /// </summary>
    public static class UnityBridgeFunc
    {
        [DllImport("__Internal")]
        public static extern void UnityResetServerUrl(string url);

        [DllImport("__Internal")]
        public static extern void UnityLoginByTokenFun(string token);


        [DllImport("__Internal")]
        public static extern void UnityLoginByGuest();
        [DllImport("__Internal")]
        public static extern void UnityLoginByGoogle();
        [DllImport("__Internal")]
        public static extern void UnityLoginByFacebook();
        [DllImport("__Internal")]
        public static extern void UnityLoginByApple();
        /// <summary>
        /// Only the four mapped types start a login; none does nothing.
        /// </summary>
        public static void UnityLogin(EAccoutType accoutType)
        {
            switch (accoutType)
            {
                case EAccoutType.hwGoogle: UnityLoginByGoogle(); break;
                case EAccoutType.hwFacebook: UnityLoginByFacebook(); break;
                case EAccoutType.hwGuest: UnityLoginByGuest(); break;
                case EAccoutType.Apple: UnityLoginByApple(); break;
            }
        }

        [DllImport("__Internal")]
        private static extern void UnityLogoutGoogle();
        [DllImport("__Internal")]
        private static extern void UnityLogoutFacebook();
        [DllImport("__Internal")]
        private static extern void UnityLogoutGuest();
        [DllImport("__Internal")]
        private static extern void UnityLogoutApple();
        /// <summary>
        /// Mirrors UnityLogin, choosing the native logout by the account's login channel.
        /// </summary>
        public static void UnityLogOutByChannel(EAccoutType accoutType)
        {
            switch (accoutType)
            {
                case EAccoutType.hwGoogle: UnityLogoutGoogle(); break;
                case EAccoutType.hwFacebook: UnityLogoutFacebook(); break;
                case EAccoutType.hwGuest: UnityLogoutGuest(); break;
                case EAccoutType.Apple: UnityLogoutApple(); break;
            }
        }

        [DllImport("__Internal")]
        private static extern void LinkGoogle();
        [DllImport("__Internal")]
        private static extern void LinkFacebook();
        [DllImport("__Internal")]
        private static extern void LinkApple();
        /// <summary>
        /// Only Google, Facebook and Apple have a native link call; guest and none start nothing.
        /// </summary>
        public static void LinkAccount(EAccoutType accoutType)
        {
            switch (accoutType)
            {
                case EAccoutType.hwGoogle: LinkGoogle(); break;
                case EAccoutType.hwFacebook: LinkFacebook(); break;
                case EAccoutType.Apple: LinkApple(); break;
            }
        }
        [DllImport("__Internal")]
        private static extern void IsLinkedGoogle();
        [DllImport("__Internal")]
        private static extern void IsLinkedFacebook();
        [DllImport("__Internal")]
        private static extern void IsLinkedApple();
        /// <summary>
        /// Same three types as LinkAccount; the answer arrives later through CheckLinkResult.
        /// </summary>
        public static void LinkCheck(EAccoutType accoutType)
        {
            switch (accoutType)
            {
                case EAccoutType.hwGoogle: IsLinkedGoogle(); break;
                case EAccoutType.hwFacebook: IsLinkedFacebook(); break;
                case EAccoutType.Apple: IsLinkedApple(); break;
            }
        }

        /// <summary>
        /// Starts a native purchase; its outcome returns through PayResult.
        /// </summary>
        [DllImport("__Internal")]
        public static extern void UnityKnow(string userId, string productId, string productPrice, string productName, string productCount,
            string prodorderId, string appInfo);

        [DllImport("__Internal")]
        public static extern void GetSKUList();

        [DllImport("__Internal")]
        public static extern void SetGaUserInfo(string userId);

        [DllImport("__Internal")]
        public static extern void GAReportParams(int type, string eventstr, string paramstr);

        /// <summary>
        /// 请求用户是否接受跟踪权限(在应用第一次启动时调用)
        /// </summary>
        [DllImport("__Internal")]
        public static extern void RequestATT();

        /// <summary>
        /// 查询是否有权限，0：用户未被询问; 1：限制; 2：允许跟踪; 3：拒绝跟踪
        /// </summary>
        [DllImport("__Internal")]
        public static extern int GetATT();


    }
    
    public static class AppRequestReview
    {
        [DllImport("__Internal")]
        public static extern void RequestReview(string customReviewURL);
    }
    /// <summary>
    /// Account kinds; none has no entry in the channel map, so it cannot be saved as a login
    /// channel.
    /// </summary>
    public enum EAccoutType
    {
        hwGoogle,
        hwFacebook,
        hwGuest,
        Apple,
        none,
    }

    /// <summary>
    /// Analytics event categories with fixed integer codes starting at 1.
    /// </summary>
    public enum GATrackType
    {
        GA_TRACK = 1, //行为追踪 
        GA_CION = 2,//代币数量
        GA_PAY = 3,//充值数据,
        GA_GAME = 4,//游戏事件,
        GA_LOGIN = 5,//登录事件,
        GA_PUSH = 6,//推送事件,
        GA_ADBOX = 7,//广告红包,
        GA_PREFORMANCE = 8,//性能指标,
        GA_SDK = 9,//SDK初始化,
        GA_ABTest = 10,//AB测试
    }
}
