/*
 * Each test resets the runtime, adds an IxreLix to an inactive holder, subscribes recorders to its
 * three static events, feeds reply strings to its handler methods and compares what the events
 * delivered, in order. The handlers are removed in a finally block so they cannot hear later
 * tests.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>How IxreLix turns the native side's replies into its events.</summary>
public class ReplyTests
{
	static List<string> Heard(Action<IxreLix> replies)
	{
		Runtime.Reset();
		GameObject holder = new GameObject("IxreLix");
		holder.SetActive(false);
		IxreLix lix = holder.AddComponent<IxreLix>();
		List<string> heard = new List<string>();
		IxreLix.InAppPurchaseRequestFinishedAction bought = (sku, success) => heard.Add(sku + " " + success);
		IxreLix.RestorePurchasesRequestFinishedAction restored = skus => heard.Add(string.Join(",", skus));
		IxreLix.NativeAlertAction clicked = index => heard.Add("button " + index);
		IxreLix.OnInAppPurchaseRequestFinishedEvent += bought;
		IxreLix.OnRestorePurchasesRequestFinishedEvent += restored;
		IxreLix.OnNativeAlertButtonClicked += clicked;
		try
		{
			replies(lix);
		}
		finally
		{
			IxreLix.OnInAppPurchaseRequestFinishedEvent -= bought;
			IxreLix.OnRestorePurchasesRequestFinishedEvent -= restored;
			IxreLix.OnNativeAlertButtonClicked -= clicked;
		}
		return heard;
	}

	[Fact]
	public void PurchaseRepliesSucceedOnTrueAndFailOnZeroOrAnotherWord()
	{
		Assert.Equal(new[] { "a True", "b False", "c False" }, Heard(lix =>
		{
			lix.OnInAppPurchaseRequestFinished("a|true");
			lix.OnIabPurchaseFinished("b|0");
			lix.OnInAppPurchaseRequestFinished("c|yes");
		}));
	}

	[Fact]
	public void RestoreReplyPassesEverySku()
	{
		Assert.Equal(new[] { "a,b,c" }, Heard(lix => lix.OnRestorePurchasesRequestFinished("a|b|c")));
	}

	[Fact]
	public void InventoryReplyReportsOnlyItemsNotOwnedBefore()
	{
		Assert.Equal(new[] { "a", "b" }, Heard(lix =>
		{
			// The expected entries carry no success flag, so they arrive through the restore event
			// as one-SKU lists; the repeated "a|0" must add nothing.
			lix.onQueryInventoryFinished("a|0");
			lix.onQueryInventoryFinished("a|0");
			lix.onQueryInventoryFinished("b|1");
		}));
	}

	[Fact]
	public void AlertButtonsReportCancelAsZeroAndOtherAsOne()
	{
		Assert.Equal(new[] { "button 0", "button 1" }, Heard(lix =>
		{
			lix.OnCancelAlert("");
			lix.OnOtherBtnClickAlert("");
		}));
	}
}
