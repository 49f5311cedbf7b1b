function HidePopUpHeader(strTitle) {
    document.title = strTitle;
}
// Lets through digits, one decimal point and control keys.
function Text_NumKeyPressForAmount(e) {
    var intKey = e.which || e.keyCode, oBox = e.target || e.srcElement;
    if (intKey < 32 || (intKey >= 48 && intKey <= 57)) return true;
    return intKey == 46 && oBox.value.indexOf('.') < 0;
}
