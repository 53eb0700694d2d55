// The race select panel closed with the role card picked (warGUIraceSelect.closeEvent).
public delegate void closeEvents(int num);
