/*
 * Passes a URI straight to the platform's URL opener.
 */
using UnityEngine;

public static class URIOpener
{
    public static void OpenURI(string uri)
    {
        Application.OpenURL(uri);
    }
}
