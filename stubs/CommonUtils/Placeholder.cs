namespace Sony.MediaSoftware.CommonUtils { }
