using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>A menu that records what its controls report.</summary>
public class MenuSpy : Menu {
	public List<string> got = new List<string>();
	public override void TratarImgScroller(int cod, int index) { got.Add(cod + ":" + index); }
	public override void TratarBotao(int cod) { }
	public override void TratarRadio(int grupo, int codRadio) { }
	public override void TratarCheck(int cod, bool isChecked) { }
	public override void TratarSlider(int cod, float val) { }
}

public class GapTests {
}
