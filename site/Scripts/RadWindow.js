// Client side of the RadWindow stand-in: a page opens a dialog in one of its RadWindows,
// and the dialog page, loaded in that window's frame, closes it again.
function openRadWindow(id, url) {
  var w = document.getElementById(id);
  w.getElementsByTagName('iframe')[0].src = url;
  w.style.display = 'block';
}
function closeRadWindow(refresh) {
  var windows = document.querySelectorAll('.RadWindow');
  for (var i = 0; i < windows.length; i++) {
    windows[i].style.display = 'none';
    windows[i].getElementsByTagName('iframe')[0].src = 'about:blank';
  }
  if (refresh && window.refreshParentPage)
    refreshParentPage();
}
function CloseRadDialog() { parent.closeRadWindow(false); }
function CloseAndRefreshParentPage() { parent.closeRadWindow(true); }
function onInvalidDialogSession() { parent.closeRadWindow(false); parent.location.href = 'Logon.aspx'; }
function uploadComplete() { if (parent.refreshParentPage) parent.refreshParentPage(); }
