using System;

/// <summary>
/// Raised by FacebookIntegration after a share succeeded.
/// </summary>
public delegate void OnPostSucceededEventHandler(object sender, EventArgs e);
