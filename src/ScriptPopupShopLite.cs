using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using LitJson;
using System;
using System.Linq;
using System.Globalization;
using Tapjoy;

public class ScriptPopupShopLite : MonoBehaviour, MonoBehaviour_Event
{

	public enum UI_STATE
	{
		CREATED,
		READY_TOUCH,
		CLOSE_ANI,
		CLOSED
	};
	public UI_STATE m_UI_SATATE = UI_STATE.CREATED;

	public GameObject m_sprite_shadow;

	public GameObject m_shop_0_item_panel;
	public GameObject m_shop_0_item_table;

	public GameObject m_RowBase_item;
	public GameObject m_RowBase_event;

	public GameObject m_ShopDetail;
	public GameObject m_ShopDetail_Pakage;

	public GameObject m_Restore_button;
	public UILabel m_Label_Gem;

	public GameObject m_Ani_icon;
	private Vector3 m_Fly_item_target;
	private GameObject m_Buy_Target;

	public UILabel[] m_label_purchase;
	private bool m_tableRepaint;

	public GameObject m_btn_tapjoy;
	public GameObject m_btn_AD;
	public GameObject m_btn_Mol;

	void Start ()
	{
		G.EventSystem.RegisterListener<OnSpendTapjoyCurrency> (OnSpendTapjoyCurrency);
		m_UI_SATATE = UI_STATE.CREATED;

		m_RowBase_item.SetActive (false);
		m_RowBase_event.SetActive (false);

		DIC_JSON_PAKAGE_DB = new Dictionary<string, JsonData> ();
		Net_ST.I.Call_PakageDB (this);

		LoadInven ();

		if( Application.platform == RuntimePlatform.IPhonePlayer ) {
			for( int i = 0; i < m_label_purchase.Length; ++i ) {
				m_label_purchase [i].text = G.Store.GetLocalizedPrice ("star"+(i + 1));
			}
		}

		if( G.BuildSettings.PublisherType == PublisherType.Beltenex ) {
			m_btn_tapjoy.SetActive (false);
			m_btn_Mol.SetActive (false);
			m_btn_AD.transform.localPosition = new Vector3 (0, m_btn_AD.transform.localPosition.y);
		} else if( G.BuildSettings.PublisherType == PublisherType.Beltenexmolpay ) {
			m_btn_tapjoy.SetActive (false);
			m_btn_Mol.SetActive (true);
		}
	}

	public void CallBack(string _type)
	{
		Debug.Log ("CallBack: " + _type);
		switch (_type) {
		case "ok_아이템구입":
			Net_ST.I.Call_InvenBuy (this, m_dic_Items [m_Buy_Target] ["uid"] + ":" + "1");
			break;
		}
	}

	void Update ()
	{
		if (m_tableRepaint) {
			m_tableRepaint = false;
			m_shop_0_item_table.GetComponent<UITable> ().Reposition ();
			m_shop_0_item_panel.GetComponent<UIScrollView> ().ResetPosition ();
		}
		switch (m_UI_SATATE)
		{
		case UI_STATE.CREATED:
			if (!m_sprite_shadow.GetComponent<TweenAlpha> ().isActiveAndEnabled) {
				m_UI_SATATE = UI_STATE.READY_TOUCH;
			}
			break;
		case UI_STATE.READY_TOUCH:
			break;
		}
		m_Label_Gem.text = Net_ST.I.INVEN_GEM.ToString ();

		if (m_UI_SATATE == UI_STATE.READY_TOUCH && STM.I.Is_PRESS_BACK (this)) {
			Close ();
		}
		if (m_Label_Gem.text.Length <= 1) {
			m_Ani_icon.transform.localPosition = new Vector3 (-27, 305);
		}
		if (m_Label_Gem.text.Length == 2) {
			m_Ani_icon.transform.localPosition = new Vector3 (-41, 305);
		}
		if (m_Label_Gem.text.Length == 3) {
			m_Ani_icon.transform.localPosition = new Vector3 (-53, 305);
		}
		if (m_Label_Gem.text.Length == 4) {
			m_Ani_icon.transform.localPosition = new Vector3 (-67, 305);
		}
		if (m_Label_Gem.text.Length >= 5) {
			m_Ani_icon.transform.localPosition = new Vector3 (-78, 305); 
		}

	}

	

	public void Event (MSG_TYPE _msg_type, MSG_paser _msg)
	{
		switch (_msg_type) {
		case MSG_TYPE.PAKAGE_DB:	
			{
			
				switch (_msg.NextToken ()) {
				case "db":
		
					{
						string _text = _msg.NextToken ();
						JsonData _jdata = JsonMapper.ToObject (_text);
						DIC_JSON_PAKAGE_DB.Clear ();

						int _count = _jdata.Count;
						for (int i = 0; i < _count; i++) {
							DIC_JSON_PAKAGE_DB.Add ((string)_jdata [i] ["pid"], _jdata [i]);
						}
						SetLayout_pakage();

					}


				
					break;
				default:
					STM.I.PopupOk (this, transform, "패키지상품 정보 오류", "패키지 정보 수신을 \r\n 실패했습니다.", "CallBack", "ok_패키지실패");
					break;
				}
				m_UI_SATATE = UI_STATE.READY_TOUCH;
				break;
			}
		case MSG_TYPE.PAKAGE_BUY:	
			{
				m_UI_SATATE = UI_STATE.READY_TOUCH;
				break;
			}
		case MSG_TYPE.INVEN_DB:	
			{
				string _value = _msg.NextToken ();
				switch (_value) {
				case "ok":
					break;
				default:
					STM.I.PopupOk (this, transform, "인벤 정보 오류", "인벤토리 정보 수신을 \r\n 실패했습니다.", "CallBack", "ok_인벤실패");
					break;
				}
				m_UI_SATATE = UI_STATE.READY_TOUCH;
				break;
			}
		case MSG_TYPE.INVEN_NOW:	
			{
				string _value = _msg.NextToken ();
				switch (_value) {
				case "ok":
					SetLayout ();
					break;
				default:
					STM.I.PopupOk (this, transform, "인벤 정보 오류", "인벤토리 정보 수신을 \r\n 실패했습니다.", "CallBack", "ok_인벤실패");
					break;
				}
				m_UI_SATATE = UI_STATE.READY_TOUCH;
				break;
			}
		case MSG_TYPE.INVEN_BUY:
			{
				string _value = _msg.NextToken ();
				switch (_value) {
				case "ok":
					STM.I.FlyItem (this, m_Buy_Target.transform.position, m_Fly_item_target, m_dic_Items [m_Buy_Target] ["uid"].ToString());
					SetLayout ();
					break;
				default:
					STM.I.PopupOk (this, transform, "아이템 구입 실패", _value+"로 아이템 구입을 \r\n 실패했습니다.", "CallBack", "ok_구입실패");
					break;
				}
				m_UI_SATATE = UI_STATE.READY_TOUCH;
				break;
			}

		default:
			STM.I.Default_Event (this, transform, _msg_type, _msg);
			break;
		}
	}


	public void ToggleChange(GameObject _go)
	{
		if (_go.name == "Tab 2") {
			if (DIC_JSON_PAKAGE_DB == null) {
				if (_go.GetComponent<UIToggle> ().value == true) {
					DIC_JSON_PAKAGE_DB = new Dictionary<string, JsonData> ();
					Net_ST.I.Call_PakageDB (this);
				}
			}
		}
	}

	private void LoadInven()
	{
		Net_ST.I.Call_InvenDB (this);
		Net_ST.I.Call_InvenNow (this);
	}


	Dictionary <GameObject, JsonData> m_dic_Items = new Dictionary <GameObject, JsonData>();
	[HideInInspector] public Dictionary<string, JsonData> DIC_JSON_PAKAGE_DB;
	public void SetLayout()
	{

		m_tableRepaint = true;

		//base 아이템 모두 제거.
		foreach (GameObject _obj in m_dic_Items.Keys) {
			_obj.SetActive (false);
			Destroy (_obj);
		}
		m_dic_Items.Clear ();

		List< string > list_key = new List<string>();// 보유리스트.
		list_key.AddRange(new string[] { "normal" });

		try {
			Dictionary<int, JsonData> _dic_price =	Net_ST.I.DIC_JSON_PRICE_DB ;

			foreach (int _uid in _dic_price.Keys) {

				int _row = STM.I.Table_FindRow ("item", 0, _uid.ToString ());

				if (((bool)_dic_price [_uid] ["is_buy"]) == false) {
					continue;
				}
				if (_row == -1) {
					Debug.LogError ("Design_AttachSlot 에러 {서버와 클라간 아이템 테이블 불일치 [id:" + _uid + "]}");
					continue;
				}
				//---재화 종류 판단.
				int _kind = 0;
				int _price = 0;
				if ((int)_dic_price [_uid] ["buy_gem"] > 0) {
					_price = (int)_dic_price [_uid] ["buy_gem"];
					_kind = 1;
				} else if ((int)_dic_price [_uid] ["buy_gold"] > 0) {
					_price = (int)_dic_price [_uid] ["buy_gold"];
					_kind = 0;
				} else if ((int)_dic_price [_uid] ["buy_heart"] > 0) {
					_price = (int)_dic_price [_uid] ["buy_heart"];
					_kind = 2;
				} else {
					continue;
				}
				//---보유여부 판단.
			
				GameObject _item;
				if (list_key.Contains (STM.I.Table_Text ("item", 1, _row))) {
					_item = Instantiate (m_RowBase_item);
					_item.transform.parent = m_shop_0_item_table.transform;
					_item.transform.localScale = m_shop_0_item_table.transform.localScale;

				} else { 
					_item = Instantiate (m_RowBase_item);
					_item.transform.parent = m_shop_0_item_table.transform;
					_item.transform.localScale = m_shop_0_item_table.transform.localScale;
				}



				string _item_name = STM.I.Table_Text ("item", 4, _row);
				string _asset = "NguiAtlas/" + STM.I.Table_Text ("item", 2, _row);
				_item.name = "Item_" + _item_name;
				//기존 획득한 수량.
				int _got_cnt = 0;

				int _count = Net_ST.I.JSON_INVEN_NOW ["item_list"].Count;
				for (int i = 0; i < _count; i++) {
						if (( int )Net_ST.I.JSON_INVEN_NOW ["item_list"] [i] ["id"] == _uid) {
							_got_cnt += (int)Net_ST.I.JSON_INVEN_NOW ["item_list"] [i] ["count"];
						}
				}

				_item.transform.Find ("Sprite_보유백판").gameObject.SetActive( _got_cnt > 0);

				_item.transform.Find ("Sprite_보유백판").Find ("Label_개수").GetComponent <UILabel> ().text = _got_cnt.ToString();
				_item.transform.Find ("Sprite_아이콘").GetComponent <UISprite> ().atlas = Resources.Load (_asset, typeof(UIAtlas)) as UIAtlas;
				_item.transform.Find ("Sprite_아이콘").GetComponent <UISprite> ().spriteName = "" +STM.I.Table_Text ("item", 3, _row);
				_item.transform.Find ("Sprite_정보백판").Find ("Label_아이템이름").GetComponent <UILabel> ().text = "" + STM.I.Table_Text ("item", 4, _row);

				_item.transform.Find ("Sprite_금액백판").Find ("Sprite_아이콘").GetComponent <UISprite> ().spriteName = "" + STM.I.Table_Text ("item", 3, _kind);
				_item.transform.Find ("Sprite_금액백판").Find ("Label_금액").GetComponent <UILabel> ().text = "" + _price;

				m_dic_Items.Add (_item, _dic_price [_uid]);
				_item.SetActive (true);
			}
		} catch (Exception _e) {
			Debug.LogError ("SetLayout 에러:" + _e.Message);
		}
	
	}

	Dictionary <GameObject, JsonData> m_dic_Package = new Dictionary <GameObject, JsonData>();

	public void SetLayout_pakage()
	{

		m_tableRepaint = true;

		//base 아이템 모두 제거.
		foreach (GameObject _obj in m_dic_Package.Keys) {
			_obj.SetActive (false);
			Destroy (_obj);
		}
		m_dic_Package.Clear ();

		try {
			foreach(string _key in DIC_JSON_PAKAGE_DB.Keys) {
				//---재화 종류 판단.
				int _kind = 0;
				int _price = 0;
				if ((int)DIC_JSON_PAKAGE_DB [_key] ["buy_gem"] > 0) {
					_price = (int)DIC_JSON_PAKAGE_DB [_key] ["buy_gem"];
					_kind = 1;
				} else if ((int)DIC_JSON_PAKAGE_DB [_key] ["buy_gold"] > 0) {
					_price = (int)DIC_JSON_PAKAGE_DB [_key] ["buy_gold"];
					_kind = 0;
				} else if ((int)DIC_JSON_PAKAGE_DB [_key] ["buy_heart"] > 0) {
					_price = (int)DIC_JSON_PAKAGE_DB [_key] ["buy_heart"];
					_kind = 2;
				} else {
					continue;
				}

				GameObject _item;
				_item = Instantiate (m_RowBase_event);
				_item.transform.parent = m_shop_0_item_table.transform;
				_item.transform.localScale = m_shop_0_item_table.transform.localScale;

			

				_item.name = "Item_" + _key;



				DateTime date = DateTime.ParseExact((string)DIC_JSON_PAKAGE_DB[_key]["date_limite"], "yyyy-MM-dd[HH]", CultureInfo.InvariantCulture);
					//2017-08-09[06]

				_item.transform.Find ("Sprite_정보백판").Find ("Label_상품이름").GetComponent <UILabel> ().text = (string)DIC_JSON_PAKAGE_DB[_key]["name"];

				_item.transform.Find ("Sprite_정보백판").Find ("Label_마감날짜").GetComponent <UILabel> ().text = date.ToString ("MM월 dd일 ") + "까지" +"\r\n"+"한정 판매 !!";
				_item.transform.Find ("Sprite_할인률").Find ("Label_퍼센트").GetComponent <UILabel> ().text = ( (int)DIC_JSON_PAKAGE_DB [_key] ["cost_per"]).ToString() + "%";

				_item.transform.Find ("Sprite_정보백판").Find ("Label_상품이름").GetComponent <UILabel> ().text = (string)DIC_JSON_PAKAGE_DB[_key]["name"];

				_item.transform.Find ("Sprite_금액백판").Find ("Sprite_아이콘").GetComponent <UISprite> ().spriteName = STM.I.Table_Text ("item", 3, _kind);
				_item.transform.Find ("Sprite_금액백판").Find ("Label_금액").GetComponent <UILabel> ().text = "" + _price;

				StartCoroutine(TextureLoad(_item.GetComponent<UITexture> () , (string)DIC_JSON_PAKAGE_DB[_key]["img_url"]));

				m_dic_Package.Add (_item, DIC_JSON_PAKAGE_DB[_key]);
				_item.SetActive (true);
			}
		} catch (Exception _e) {
			Debug.LogError ("SetLayout 에러:" + _e.Message);
		}

	}


	public void Link_Label(GameObject _target)
	{
		m_Fly_item_target = _target.gameObject.transform.position;
	}

	public void ShopDetail(GameObject _obj)
	{
		if (m_UI_SATATE != UI_STATE.READY_TOUCH) {
			return;
		}
		m_Buy_Target = _obj;
		STM.I.PopupYesNo (this, transform, "상품 구매", _obj.transform.Find ("Sprite_정보백판").Find ("Label_아이템이름").GetComponent <UILabel> ().text + " 상품을\n구매 하시겠습니까?", "CallBack", "ok_아이템구입", null, null);
	}

	public void Shop_Mol_PinPay(){

		#if UNITY_ANDROID
		if (G.BuildSettings.PublisherType != PublisherType.Beltenexmolpay) {
			return;
		}

		MolPayStoreManager molPayStore = G.Store.GetMolPayStore();
		molPayStore.BuyMolPinPay( 100, "Star", (result) =>
			{
				if (result.IsSuccess) {
					Net_ST.I.Call_PrivateValAdd (this, "gem", result.VirtualCurrencyAmount);
					Net_ST.I.Call_InvenMoney (this);
				}

				STM.I.PopupOk (this, transform, "별 구매", result.IsSuccess ? result.VirtualCurrencyAmount.ToString() : "실패", null, null);

			}
		);	
		#endif
	}

	public void ShopDetail_Cash_Remove_AD()
	{
		G.Store.BuyItem("InAppProductNonConsumableTest", transform, null);
	}
	public void ShopDetail_Cash_Buy_Gem_0()
	{
		G.Store.BuyItem("star1", transform, (PaymentResult result) =>
			{
				STM.I.PopupOk(this, transform, "별 구매", result.IsSuccess ? "성공" : "실패", null, null);
				if(result.IsSuccess)
				{
					GiveBuyItem("star1");
				}
			});
	}
	public void ShopDetail_Cash_Buy_Gem_1()
	{
		G.Store.BuyItem("star2", transform, (PaymentResult result) =>
			{
				STM.I.PopupOk(this, transform, "별 구매", result.IsSuccess ? "성공" : "실패", null, null);
				if(result.IsSuccess)
				{
					GiveBuyItem("star2");
				}
			});
	}
	public void ShopDetail_Cash_Buy_Gem_2()
	{
		G.Store.BuyItem("star3", transform, (PaymentResult result) =>
			{
				STM.I.PopupOk(this, transform, "별 구매", result.IsSuccess ? "성공" : "실패", null, null);
				if(result.IsSuccess)
				{
					GiveBuyItem("star3");
				}
			});
	}

	public void GiveBuyItem(string id)
	{
		if (id == "star1") {
			Net_ST.I.Call_PrivateValAdd (this, "gem", 100);
			Net_ST.I.Call_InvenMoney (this);
		}
		if (id == "star2") {
			Net_ST.I.Call_PrivateValAdd (this, "gem", 550);
			Net_ST.I.Call_InvenMoney (this);
		}
		if (id == "star3") {
			Net_ST.I.Call_PrivateValAdd (this, "gem", 1200);
			Net_ST.I.Call_InvenMoney (this);
		}
	}

	public void Cash_RESTORE()
	{
		// Restore generally set as a button on iOS.
		G.Store.Restore((StoreRestoreResult restoreResult) =>
			{
				STM.I.PopupOk(this, transform, "결제 복구", restoreResult.IsSuccess ? "성공" : "실패", null, null);
			},
			(RestoreProductParam restoreProductResult) =>
			{
				STM.I.PopupOk(this, transform, restoreProductResult.InAppProductKey + " 결제 복구", restoreProductResult.IsSuccess ? "성공" : "실패", null, null);

			});
	}



	public void ShopDetail_Pakage(GameObject _obj)
	{
		if (m_UI_SATATE != UI_STATE.READY_TOUCH) {
			return;
		}
		//에러안나게 확인
		if (Net_ST.I.DIC_JSON_PRICE_DB == null) {
			return;
		}
		GameObject _event = Instantiate (m_ShopDetail_Pakage);
		_event.SetActive (true);
		_event.transform.parent = transform;
		_event.transform.localScale = transform.localScale;
		_event.GetComponent<ScriptPopupShopDetail> ().InvenDetail_Init (gameObject, m_dic_Package [_obj], Net_ST.I.DIC_JSON_PRICE_DB );
	}
	//텍스쳐 로딩
	public IEnumerator TextureLoad (UITexture target,string url) {

		yield return StartCoroutine (ImageLoad (target, url));
	}


	private IEnumerator ImageLoad(UITexture texture,string url)
	{
		if (url != null) {
			if (Net_ST.I.eventImage.ContainsKey (url)) {
				texture.mainTexture = Net_ST.I.eventImage [url];
				m_tableRepaint = true;
				yield break;
			}
			using (WWW www = new WWW (url)) {
				while (!www.isDone) {
					yield return www;
				}
				if (www.error != null) {
					
					yield break;
				}

				texture.mainTexture = www.texture;
				m_tableRepaint = true;

				Net_ST.I.eventImage [url] = www.texture;
			}
			yield return new WaitForEndOfFrame ();
		}
	}


	//---시스템 호출
	public void Show_VideoAd()
	{
		GameObject _loading = STM.I.PopupLoading (this.transform);
		Debug.Log("OnRewardVideoAdButtonClicked");
		StartCoroutine(G.Ads.RewardAd.ProcessShow((RewardAdResult result) =>
			{
				STM.I.PopupOk (this, transform, "광고 보상", result.GetAdResultMessage(15), null, null);
				if(result.IsSuccess)
				{
					Net_ST.I.Call_PrivateValAdd (this, "gem", 15);
					Net_ST.I.Call_InvenMoney (this);
				}

				Destroy(_loading);

			}, "동영상 광고 - 상점"));
	}


	public void Show_Tapjoy()
	{
		Debug.Log ("탭조이 오퍼월 호출");
		StartCoroutine(LoadingExtension.ProcessShowPlacement(G.TapjoyManager,this.transform));

	}
	public void Show_Restore()
	{
		Cash_RESTORE ();

	}

	public IEnumerator ProcessShowLoading(Transform _parent)
	{
		// 로딩 UI 활성화.
		GameObject _loading = STM.I.PopupLoading( _parent );

		yield return new WaitForUnscaledSeconds(2);

		Destroy(_loading);
	}

	void OnSpendTapjoyCurrency(OnSpendTapjoyCurrency e)
	{
		string _title 	= "광고 보상";
		string _message;

		_message = string.Format("{0}" + STM.I.Trans("별"), e.Balance);

		Net_ST.I.Call_PrivateValAdd (this, "gem", e.Balance);
		Net_ST.I.Call_InvenMoney (this);

		Debug.Log( _title + " :: " + _message );

		STM.I.PopupOk( this,	transform, _title, _message, null, null );

	}
	public void Close()
	{
		if (m_UI_SATATE != UI_STATE.READY_TOUCH) {
			return;
		}
		m_UI_SATATE = UI_STATE.CLOSE_ANI;
		GetComponent <UIPlayTween> ().Play (true);
		Debug.Log ("상점라이트 닫기 요청");
	}
	public void Closed()
	{
		if (m_sprite_shadow.GetComponent <UISprite> ().alpha < 0.1f) {
			if( Time.timeScale < 1.0f ) Time.timeScale = 1.0f;

			G.EventSystem.UnregisterListenerAll (this);
			m_UI_SATATE = UI_STATE.CLOSED;
			Destroy (gameObject);
		}
	}
}
