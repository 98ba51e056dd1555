/*
 * Fills the package detail popup from a JSON package: name, price with its currency icon, and the
 * sale end date.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using LitJson;

// 패키지 상품 상세: 이름, 가격, 판매 마감 날짜
public class ScriptPopupShopDetail : ScriptPopupBase
{
	public GameObject m_label_name = null;
	public GameObject m_label_price = null;
	public GameObject m_sprite_price_icon = null;
	public GameObject m_label_date = null;

	public void InvenDetail_Init(GameObject _parent, JsonData _pakage, Dictionary<int, JsonData> _dic_price)
	{
		//---재화 종류 판단.
		int _kind = 0;
		int _price = 0;
		if ((int)_pakage ["buy_gem"] > 0) {
			_price = (int)_pakage ["buy_gem"];
			_kind = 1;
		} else if ((int)_pakage ["buy_gold"] > 0) {
			_price = (int)_pakage ["buy_gold"];
			_kind = 0;
		} else if ((int)_pakage ["buy_heart"] > 0) {
			_price = (int)_pakage ["buy_heart"];
			_kind = 2;
		}

		// Expects the hour inside square brackets after the date; a string not in that shape makes
		// ParseExact throw.
		DateTime date = DateTime.ParseExact((string)_pakage["date_limite"], "yyyy-MM-dd[HH]", CultureInfo.InvariantCulture);

		m_label_name.GetComponent<UILabel> ().text = (string)_pakage ["name"];
		m_sprite_price_icon.GetComponent<UISprite> ().spriteName = STM.I.Table_Text ("item", 3, _kind);
		m_label_price.GetComponent<UILabel> ().text = "" + _price;
		m_label_date.GetComponent<UILabel> ().text = date.ToString ("MM월 dd일 ") + "까지" + "\r\n" + "한정 판매 !!";
	}
}
