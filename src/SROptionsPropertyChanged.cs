/// <summary>
/// Callback signature for an options property change, giving the sender and the property name.
/// </summary>
public delegate void SROptionsPropertyChanged(object sender, string propertyName);
