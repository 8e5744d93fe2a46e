// Stand-in for the payment processor's card-protection script: ProtectPANandCVV over the PIE key values set before it (ES5).
function pieStream(n) {
    var s = [], h = parseInt(PIE.phase, 10) || 0, i;
    for (i = 0; i < n; i++) {
        h = (h * 31 + PIE.K.charCodeAt(i % PIE.K.length) + i) % 1000003;
        s.push(h % 10);
    }
    return s;
}

// Shifts the digits at positions from..to-1 by the keystream, mod 10; the others stay in clear.
function pieShift(digits, from, to) {
    var ks = pieStream(digits.length), out = "", i;
    for (i = 0; i < digits.length; i++) {
        out += i >= from && i < to ? String((+digits.charAt(i) + ks[i]) % 10) : digits.charAt(i);
    }
    return out;
}

// Returns "encryptedCard,encryptedCvv,cryptCard"; the first PIE.L digits, and with flag the last PIE.E, stay in clear.
function ProtectPANandCVV(pan, cvv, flag) {
    pan = String(pan).replace(/\D/g, "");
    cvv = String(cvv).replace(/\D/g, "");
    return [pieShift(pan, PIE.L, pan.length - (flag ? PIE.E : 0)), pieShift(cvv, 0, cvv.length), PIE.key_id].join(",");
}
