/*
 * Stand-in for the Windows DLLs (user32, gdi32, kernel32, winspool.drv, comctl32 ...) that the code
 * imports through [DllImport]. Windows is the host these parts were written for; under Mono on Linux
 * the dllmap files (*.dll.config, *.exe.config) send those imports here. On Windows the map is ignored
 * and the real DLLs answer.
 *
 * It answers plainly: success, zero or an empty result where nothing outside exists. Where a call
 * reaches a device or another program, it works from files in the folder named by WIN32_STANDIN_DIR
 * (the current folder when unset):
 *   LPT1 ...            the bytes written to an LPT port (CreateFile / WriteFile / CloseHandle)
 *   <printer>.prn       the bytes of a print job (OpenPrinter ... WritePrinter ... ClosePrinter)
 *   windows.txt         other programs' windows, one a line:
 *                       handle parent class title left top right bottom   (title: '_' stands for a space)
 *   calls.log           one line for each input, message, hot key and hook sent out
 * Device contexts answer zero; nothing is drawn here.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* ==== common ==== */

/* ==== kernel32 ==== */

/* ==== user32 ==== */

/* ==== gdi32 ==== */

/* ==== winspool.drv ==== */

/* ==== other DLLs ==== */
