/// <summary>
/// Callback signatures for orientation change, resume after pause, and restore and purchase
/// results; the last two take the same parameters.
/// </summary>
public delegate void OnOrientationChanged();
public delegate void OnResumeAfterPause();
public delegate void ProcessRestoreTransaction(string purchaseID, int quantity, object transaction, bool success);
public delegate void PurchaseCompleteHandler(string purchaseID, int quantity, object transaction, bool success);
