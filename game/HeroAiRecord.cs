/*
 * Raw AI entry: an id plus untyped action objects that HeroAiDbData later converts.
 */
using UnityEngine;
using System.Collections.Generic;

//データDB読み込み専用データ
public class HeroAiRecord
{
    /*============================ データ項目 ==============================*/
    public int id;
    public List<object> action;
}
