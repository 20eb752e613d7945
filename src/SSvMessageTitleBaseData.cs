/*
 * Holds a message title and its numeric id.
 */
using System;

public class SSvMessageTitleBaseData {
	public int id;
	public String title;
}
