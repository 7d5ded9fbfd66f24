/// <summary>
/// Callback signatures for ad playback: success takes nothing, failure receives a message string.
/// </summary>
public delegate void ADSuccessDelegate();
public delegate void ADFailDelegate( string failMessage );
