#!/bin/sh
gacutil -i SPCAMLEditor.Web.dll
