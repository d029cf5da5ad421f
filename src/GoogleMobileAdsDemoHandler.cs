using GoogleMobileAds.Api;

// Demo sample in-app purchase handler. Replace this script with your own
// implementation to credit the user with purchased virtual currency.
public class GoogleMobileAdsDemoHandler : IInAppPurchaseHandler {
  // NOTE: In-app purchases on Android require a public key. Request this key
  // by logging into the Developer Console:
  // https://play.google.com/apps/publish/v2/

  // As an example, to retrieve the key, click on Monetization & Sales ->
  // Manage key from the left-hand navigation bar. Under "Licensing & In-app
  // Billing", copy the Base64-encoded RSA public key and paste it here.
  // NOTE: If you plan to do automatic validation, you should not obfuscate
  // this key.
  public string AndroidPublicKey { get { return null; } }
  /// <summary>
  /// Purchases are accepted only for these SKUs; "android.test.purchased" is the Play billing test
  /// product.
  /// </summary>
  private readonly string[] validSkus = {
    "android.test.purchased",
  };

  // NOTE: In-app purchase event hooks must be implemented on the UI thread
  // using the MonoBehaviour.Update() or MonoBehaviour.LateUpdate() method.
  public void OnInAppPurchaseFinished(IInAppPurchaseResult result) {
    // Every finished purchase is completed and reported as a success, with no check of the result.
    result.FinishPurchase();
    GoogleMobileAdsDemoScript.OutputMessage =
        "Purchase Succeeded! Credit user here.";
  }

  // Sample validation on product SKU that simply compares to an white-list.
  // Use any arbitrary logic (e.g. server side validation) to determine whether
  // we should handle the given purchase or not.
  public bool IsValidPurchase(string sku) {
    // Exact, case-sensitive match against the SKU list; a null SKU matches none and returns false.
    foreach (string s in validSkus) {
      if (sku == s) {
        return true;
      }
    }
    return false;
  }
}
