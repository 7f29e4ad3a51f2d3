// Stand-in for the NativeShare plug-in: the device's share sheet is not rebuilt, so Share prints
// what it would hand on.
using System;

public class NativeShare
{
	string file, subject, text;

	public NativeShare AddFile(string filePath, string mime)
	{
		file = filePath;
		return this;
	}

	public NativeShare SetSubject(string subject)
	{
		this.subject = subject;
		return this;
	}

	public NativeShare SetText(string text)
	{
		this.text = text;
		return this;
	}

	public void Share()
	{
		Console.WriteLine("share: " + subject + " | " + text + " | " + file);
	}
}
