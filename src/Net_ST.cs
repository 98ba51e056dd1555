using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

public class Net_ST
{
    public static Net_ST I => null;
    // --- several names for the same error / state values (see mismatch section)
    public class QueueObj
    {
        public enum ERROR_STATE { OK, ERROR }
        public QueueObj() { }
        public QueueObj(MonoBehaviour_Event sender, MSG_TYPE type, string send) { }
        public MSG_paser m_msg_receive;
        public MSG_TYPE m_netType;
        public string m_msg_sand;
        public ERROR_STATE IsError;
    }
    public int INVEN_GEM;
    public string m_LANG;
    public Dictionary<int, JsonData> DIC_JSON_PRICE_DB;
    public JsonData JSON_INVEN_NOW;
    public Dictionary<string, Texture2D> eventImage;
    public bool IsConnect() => false;
    public void Connect(bool isReconnect, MonoBehaviour_Event sender) { }
    public SOCKET_STATE Get_State() => default;
    public void Exit() { }
    public void Regist_AlertForm(MonoBehaviour_Event form) { }
    public void Clear_Coroutine(MonoBehaviour_Event sender) { }
    public IEnumerator Receive_Coroutine(MonoBehaviour_Event sender, QueueObj result) => null;
    public IEnumerator OFF_Load(Dictionary<string, string> data, Action complete) => null;
    public IEnumerator OFF_Save(Dictionary<string, string> data, Action complete) => null;
    public string LOADTEXT(string key, string defaultValue) => null;
    public void SAVETEXT(string key, string value) { }
    public IEnumerator QUICK_JOIN(Action<Net_Result> complete = null) => null;
    public IEnumerator QUICK_LOGIN(Action<Net_Result> complete = null) => null;
    public void ACCOUNT_Init() { }
    public void Call_PublicValue(MonoBehaviour_Event sender, string key) { }
    public void Call_Logout(MonoBehaviour_Event sender) { }
    public void Call_SocialLink(MonoBehaviour_Event sender, string socialType, string socialId, bool force) { }
    public void Call_SocialLogin(MonoBehaviour_Event sender, string socialType, string socialId, string token, string apkType) { }
    public void Call_PrivateValGet(MonoBehaviour_Event sender, string key) { }
    public void Call_PrivateValSet(MonoBehaviour_Event sender, string key, string value) { }
    public void Call_PrivateValAdd(MonoBehaviour_Event sender, string key, int add) { }
    public void Call_InvenMoney(MonoBehaviour_Event sender) { }
    public void Call_InvenDB(MonoBehaviour_Event sender) { }
    public void Call_InvenNow(MonoBehaviour_Event sender) { }
    public void Call_InvenBuy(MonoBehaviour_Event sender, string items) { }
    public void Call_PakageDB(MonoBehaviour_Event sender) { }
    public void Call_MailAdmin(MonoBehaviour_Event sender, string title, string text, string kind) { }
    public void OfferWall_ver(MonoBehaviour_Event sender) { }
    public void OfferWall_list(MonoBehaviour_Event sender, string storeType) { }
}
