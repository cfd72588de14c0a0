[InstallShield Silent]
Version=v7.00
File=Response File
[{3C1A0F6B-7E0D-4D1B-9B4E-2A6E4C8D9F10}-DlgOrder]
Dlg0={3C1A0F6B-7E0D-4D1B-9B4E-2A6E4C8D9F10}-SdAskDestPath-0
Count=1
[{3C1A0F6B-7E0D-4D1B-9B4E-2A6E4C8D9F10}-SdAskDestPath-0]
szDir=/tmp/ElreviaExample/ELREVIA
Result=1
