using UnityEngine;

public class GPush : MonoBehaviour
{
    [System.Serializable]
    public class Param
    {
        public string applicationId = string.Empty;
        public string secret = string.Empty;
        public string senderId = "YOUR_SENDER_ID";
    }

    [System.Serializable]
    public class Account
    {
        public Param android;
        public Param ios;
    }

    //Push用パラメータ
    [SerializeField]
    Account account;
    //growthpush のダッシュボードページからapplicationID（ Integer型 ）を取得してください
    int applicationId;
    //growthpush のダッシュボードページからsecret（ String型 ）を取得してください
    string secret = string.Empty;
    //senderId (Andoroidのみ)  Googleの API Consoleページからsender ID ( Integer型 )を取得してください
    string senderId = "YOUR_SENDER_ID";

    //Pushのロギング情報を有効化するフラグ
    public bool debug = true;

    //開発中はDevelopmentに切り替えてください。稼働リリース時にはApplication Storeに発表されるときにはProductionに変更すること
    public GrowthPush.Environment environment = GrowthPush.Environment.Development;

    private void Awake()
    {
        Param androidParam = account.android;
        
        int.TryParse(androidParam.applicationId, out applicationId);
        secret = androidParam.secret;
        senderId = androidParam.senderId;

        // initialize with android confirmation data
        // （data confirm Android）
        if (applicationId == 0)
        {
            Debug.LogError("Pushのパラメータが不明です！修正して下さい！");
            return;
        }
        GrowthPush.Initialize(applicationId, secret, environment, debug, senderId);

        // アプリケーションの起動回数を記録
        GrowthPush.TrackEvent("Launch");

        // タグの設定
        GrowthPush.SetDeviceTags();
        // バッチ設定
        GrowthPush.ClearBadge();

    }
}
