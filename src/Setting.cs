/*
 * Plain settings holder with an ad rate, two URL strings, two id strings and an array of spinner
 * entries.
 */
using UnityEngine;

public class Setting {
    public Setting() {}

    public int adrate{ get; set;}

    public string rateurl{ get; set;}

    public string commenturl{ get; set;}

    public string bannerid{ get; set;}

    public string cbid{ get; set;}

    public SpinnerData[] spArray{ get; set;}
}
